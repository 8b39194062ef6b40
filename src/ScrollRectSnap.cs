using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pages side by side in a content object, snapped one at a time: a horizontal swipe moves one page,
/// and the pagination follows the page shown. Where the pages have arrow buttons, a swipe clicks them.
/// </summary>
public class ScrollRectSnap : MonoBehaviour, IEndDragHandler
{
    /* inspector */
    public Pagination pagination;
    public Button previousButton;
    public Button nextButton;
    /* private */
    private GameObject[] _components;
    private int _currentComponentId = 0;
    private float _targetX;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Update ()
	{
        if (_components == null || _components.Length == 0) return;
        RectTransform content = Content();
        content.anchoredPosition = new Vector2(Mathf.Lerp(content.anchoredPosition.x, _targetX, Time.deltaTime * 10), content.anchoredPosition.y);
    }

    // A swipe to the left shows the next page, to the right the previous one, through the arrow if there is one.
    public void OnEndDrag (PointerEventData eventData)
	{
        float swipe = eventData.position.x - eventData.pressPosition.x;
        Button arrow = swipe < 0 ? nextButton : swipe > 0 ? previousButton : null;
        if (arrow != null) arrow.onClick.Invoke();
        else if (swipe < 0) MoveToComponentId(_currentComponentId + 1);
        else if (swipe > 0) MoveToComponentId(_currentComponentId - 1);
    }


    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void InitWithComponents (GameObject[] components)
	{
        _components = components;
        pagination.Initialize(components.Length, _currentComponentId);
        GoToComponentId(_currentComponentId);
    }

    // Shows the page at once; before InitWithComponents it only keeps the id.
    public void GoToComponentId (int id)
	{
        MoveToComponentId(id);
        if (_components != null && _components.Length > 0) Content().anchoredPosition = new Vector2(_targetX, Content().anchoredPosition.y);
    }

    public void MoveToComponentId (int id)
	{
        _currentComponentId = id;
        if (_components == null || _components.Length == 0) return;
        _currentComponentId = Mathf.Clamp(id, 0, _components.Length - 1);
        _targetX = -_components[_currentComponentId].GetComponent<RectTransform>().offsetMin.x;
        pagination.Select(_currentComponentId);
    }

    public int GetCurrentComponentId ()
	{
        return _currentComponentId;
    }


    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private RectTransform Content ()
	{
        return _components[0].transform.parent.GetComponent<RectTransform>();
    }
}
