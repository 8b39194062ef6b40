/*
 * Shows one mission row, made of a description, a counter such as 3/10 and a fill gauge, and keeps
 * that mission's progress in PlayerPrefs. Assigning Mission loads the stored progress and
 * refreshes the row. UpdateMission adds progress, caps it at the target, saves it and refreshes
 * the row. Progress for all missions shares one string of id:value entries joined by #, which this
 * class rewrites in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{
    /* private */
    private Text _description;
    private Text _counter;
    private Image _jauge;
    private MissionData _mission;
    private int _currentValue;


    
    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Awake ()
	{
        // Child Text and Image components are found by tag. Awake runs at instantiation, so they
        // are set before MissionsController assigns Mission.
        var texts = GetComponentsInChildren<Text>();
        foreach (var text in texts)
        {
            if (text.tag == "MissionDescription")
            {
                _description = text;
            } else if (text.tag == "MissionCounter")
            {
                _counter = text;
            }
        }
        var images = GetComponentsInChildren<Image>();
        foreach (var image in images)
        {
            if (image.tag == "MissionJauge")
            {
                _jauge = image;
            }
        }
    }

    // Use this for initialization
    void Start ()
	{

    }



    /*********************************************************************
    *                       --> GETTERS & SETTERS <--                    *
    *********************************************************************/
    public MissionData Mission
    {
        get {
            return _mission;
        }
        set {
            _mission = value;
            // The saved value is read before the texts are updated, since UpdateValueText displays
            // _currentValue.
            _currentValue = GetCurrentValue();
            UpdateDescriptionText();
            UpdateValueText();
        }
    }


    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private void UpdateDescriptionText ()
	{
        _description.text = "Mission " + _mission.missionID + " (" + _mission.groupID + ") : ";
    }

    private void UpdateValueText ()
	{
        _counter.text = _currentValue + "/" + _mission.missionValue;
        // Float division gives the gauge fraction, so 3 of 10 fills 0.3.
        float fillAmount = (float)_currentValue / (float)_mission.missionValue;
        _jauge.fillAmount = fillAmount;
    }

    private int GetCurrentValue ()
	{
        // get missions values
        string missionsString = PlayerPrefs.GetString("ppKeyMissionsValues");
        // With a stored string of 1:3#2:0, mission 2 yields 0, and a mission with no entry also
        // yields 0. Every entry must be id:value with integer parts, or int.Parse throws.
        string[] missionsDatas = missionsString.Split('#');
        foreach (var missionsData in missionsDatas)
        {
            string[] missionData = missionsData.Split(':');
            if (int.Parse(missionData[0]) == _mission.missionID)
            {
                return int.Parse(missionData[1]);
            }
        }
        return 0;
    }

    private void SaveCurrentValue ()
	{
        // set missions values
        string missionsString = PlayerPrefs.GetString("ppKeyMissionsValues");
        string[] missionsDatas = missionsString.Split('#');
        string start = string.Empty;
        bool saved = false;
        foreach (var missionsData in missionsDatas)
        {
            string[] missionData = missionsData.Split(':');
            if (int.Parse(missionData[0]) == _mission.missionID)
            {
                // Only this mission's entry is replaced; all other entries are copied unchanged
                // and in order.
                start += missionData[0] + ":" + _currentValue + "#";
                saved = true;
            } else
            {
                start += missionsData + "#";
            }
        }
        // A mission added after the string was first written has no entry yet, so it gets one.
        if (!saved) start += _mission.missionID + ":" + _currentValue + "#";
        // Drops the trailing #, so 1:3#2:5# becomes 1:3#2:5.
        start = start.Remove(start.Length - 1);
        PlayerPrefs.SetString("ppKeyMissionsValues", start);
    }

    private bool CheckMissionComplete ()
	{
        return _currentValue >= _mission.missionValue;
    }



    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void UpdateMission (int value)
	{
        _currentValue += value;
        // Progress is capped at the target, so 8 plus 5 with a target of 10 stores 10 and the
        // gauge never passes full.
        if (_currentValue > _mission.missionValue) _currentValue = _mission.missionValue;
        SaveCurrentValue();
        UpdateValueText();
        if (CheckMissionComplete())
        {
        }
    }

    public void OpenShop()
    {
        Debug.Log("TODO : OpenShop()");
    }


}
