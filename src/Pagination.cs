/*
 * Draws a row of page dots under a grid layout, marks the selected dot with a different sprite,
 * and notifies a listener the first time the last page is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pagination : MonoBehaviour
{
    public delegate void OnLastPage(int page);
    public OnLastPage onLastPage = null;
    /* inspector */
    public GameObject prefab;
    public Material color;
    /* private */
    private Image[] _nav;
    private int _currentSelected;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Start ()
	{
        GridLayoutGroup grid = GetComponent<GridLayoutGroup>();
        // Integer division truncates, so a screen width of 1080 gives 22-unit cells and 45-unit
        // spacing.
        float s = Screen.width / 48;
        float p = Screen.width / 24;
        grid.cellSize = new Vector2(s, s);
        grid.spacing = new Vector2(p, p);
    }
    


    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void Initialize (int size, int defaultSelect)
	{
        _nav = new Image[size];
        for (int i = 0; i < size; i++)
        {
            GameObject newNav = Instantiate(prefab) as GameObject;
            newNav.transform.SetParent(transform);
            _nav[i] = newNav.GetComponent<Image>();
            _nav[i].material = color;
        }
        // Starting at -1 means the first Select is not skipped and no earlier dot gets reset.
        _currentSelected = -1;
        Select(defaultSelect);
    }

    public void Select (int id)
	{
        if (_currentSelected == id) return;
        if (_currentSelected >= 0) _nav[_currentSelected].sprite = Resources.Load<Sprite>("ui/images/nav-default");
        // An out-of-range id still becomes current, but no dot is marked.
        if ((id >= 0) && (id < _nav.Length)) _nav[id].sprite = Resources.Load<Sprite>("ui/images/nav-selected");
        _currentSelected = id;
        if (id == _nav.Length - 1 && onLastPage != null)
        {
            onLastPage(id);
            // The callback is cleared once it fires, so the last page is reported only once per
            // subscription.
            onLastPage = null;
        }
    }
    

}
