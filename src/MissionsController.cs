/*
 * Builds the missions panel. It seeds stored progress for every mission, creates one row from the
 * prefab for each mission in the current group, and lays the rows out as stacked anchor bands each
 * time the panel is shown. It also shows how many missions across all groups have reached their
 * target, read from the same id:value#id:value string that the rows save.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionsController : MonoBehaviour
{
    /* inspector */
    public GameObject prefab;
    public GameObject missionsContainer;
    public Text missionsCompleted;
    /* private */
    private int _currentGroupID;
    private List<MissionController> _missions;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    // Awake, so that the missions are stored and the rows built before the first OnEnable counts them
    void Awake ()
	{
        if (!PlayerPrefs.HasKey("ppKeyMissionsValues"))
        {
            // On first run every mission is stored at 0, so ids 1, 2 and 3 give 1:0#2:0#3:0.
            string missionsString = string.Empty;
            foreach (var mission in Constants.missions)
            {
                missionsString += mission.missionID + ":0#";
            }
            missionsString = missionsString.Remove(missionsString.Length - 1);
            PlayerPrefs.SetString("ppKeyMissionsValues", missionsString);
        }
        
        if (!PlayerPrefs.HasKey("ppKeyMissionsGroup"))
        {
            // Group 1 is the default current group.
            PlayerPrefs.SetInt("ppKeyMissionsGroup", 1);
        }

        int pos = 0;
        _missions = new List<MissionController>();
        _currentGroupID = PlayerPrefs.GetInt("ppKeyMissionsGroup");
        foreach (var mission in Constants.missions)
        {
            if (mission.groupID == _currentGroupID)
            {
                GameObject newComp = Instantiate(prefab) as GameObject;
                newComp.transform.SetParent(missionsContainer.transform);
                MissionController missionController = newComp.GetComponent<MissionController>();
                // Setting Mission loads the row's saved progress and fills its texts.
                missionController.Mission = mission;
                _missions.Add(missionController);
                pos++;
            }
        }
	}

    void OnEnable ()
	{
        if (_missions != null)
        {
            int i = _missions.Count - 1;
            float fullSpace = 0.06f;
            // The height is split into n rows and n+1 gaps of 0.06. With 3 rows, each row gets (1
            // - 4*0.06)/3, about 0.253, so the bands run 0.94 to 0.687, 0.627 to 0.373 and 0.313
            // to 0.06.
            float emptySpace = (1f - (_missions.Count + 1) * fullSpace) / _missions.Count;
            float yAchor = 1f;
            RectTransform r;
            foreach (var mission in _missions)
            {
                r = mission.GetComponent<RectTransform>();
                r.anchoredPosition = new Vector3(-158f, 20 + i-- * 50, 0f);
                // Zero offsets make each row fill exactly its anchor band.
                r.offsetMax = new Vector2(0f, 0f);
                r.offsetMin = new Vector2(0f, 0f);
                yAchor -= fullSpace;
                r.anchorMax = new Vector2(0.95f, yAchor);
                yAchor -= emptySpace;
                r.anchorMin = new Vector2(0.05f, yAchor);
            }
        }
        // The total counts all of Constants.missions, not only the current group.
        missionsCompleted.text = "MISSIONS TERMINEES\n" + getNumMissionsCompleted() + "/" + Constants.missions.Length;
    }



    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private int getNumMissionsCompleted ()
	{
        int numMissionsCompleted = 0;
        string missionsString = PlayerPrefs.GetString("ppKeyMissionsValues");
        string[] missionsDatas = missionsString.Split('#');
        int val = 0;
        // For each mission this looks up its stored value, using 0 when it has no entry, and
        // counts it complete once the value reaches missionValue.
        foreach (var mission in Constants.missions)
        {
            val = 0;
            foreach (var missionsData in missionsDatas)
            {
                string[] missionData = missionsData.Split(':');
                if (int.Parse(missionData[0]) == mission.missionID)
                {
                    val = int.Parse(missionData[1]);
                    break;
                }
            }
            if (val >= mission.missionValue)
            {
                numMissionsCompleted++;
            }
        }
        return numMissionsCompleted;
    }
}
