/*
 * Runs a paged how-to tutorial. It loads one localized text per XML page and builds a matching
 * list of layout actions, one per page, then shows page 0 on Awake. NextButton advances Page and
 * applies that page's text and action, stopping at the last XML page. Each action moves and
 * resizes the info text, shows or hides demo objects, and moves or toggles the mask colliders.
 * CanTouch reports whether a point lies outside every active mask, and checkLines holds one pair
 * per page for other code to read alongside Page.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class HowToAnimationController : MonoBehaviour
{
    private const string XML_PATH = "Xml/HowTo";
    [SerializeField] private BoxCollider2D[] maskCollider2Ds;
    [SerializeField] private Text infoText;
    [SerializeField] private GameObject howTo1;
    [SerializeField] private GameObject howTo2;
    [SerializeField] private GameObject nextButton;

    /// <summary>
    /// Set from the XML page count; NextButton uses it to bound Page.
    /// </summary>
    private int _maxPage = 0;
    
    public int Page { get; private set; }

    public List<Vector2Int> checkLines = new List<Vector2Int>();
    private List<string> _infoTexts = new List<string>();
    /// <summary>
    /// Indexed by page, like _infoTexts and checkLines.
    /// </summary>
    private List<Action> _animations = new List<Action>();
    
    private void Awake()
    {
        XmlLoad();
        InitAnim();
        PlayAnimation();
    }

    private void XmlLoad()
    {
        XmlDocument doc = XmlLoader.Read(XML_PATH);
        XmlNodeList nodeList = doc.DocumentElement.ChildNodes;

        string path = "./kor";
        if (SettingMgr.LANGUAGE == Language.English) path = "./eng";
        else if(SettingMgr.LANGUAGE == Language.日本語) path = "./jap";
        
        // The page count comes from the XML, not from the number of actions built in InitAnim.
        _maxPage = nodeList.Count;

        for (int i = 0; i < _maxPage; i++)
        {
            XmlNode curNode = nodeList[i].SelectSingleNode(path);
            _infoTexts.Add(curNode.InnerText);
        }
    }

    private void InitAnim()
    {
        RectTransform textTransform = infoText.GetComponent<RectTransform>();
        // Page 0 changes no layout; PlayAnimation's null-conditional call skips this entry.
        _animations.Add(null);
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(-25, 317);
            textTransform.sizeDelta = new Vector2(410, 126);
            textTransform.localPosition = new Vector2(0, 315);
            textTransform.sizeDelta = new Vector2(558, 150);
            // Page 1 shows the first demo object, and page 2 swaps it for the second one.
            howTo1.SetActive(true);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(5, 296);
            textTransform.sizeDelta = new Vector2(517, 77);
            howTo1.SetActive(false);
            howTo2.SetActive(true);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(0, 54);
            textTransform.sizeDelta = new Vector2(558, 150);
            howTo2.SetActive(false);
            // From page 3 on the next button stays hidden, because no later action turns it back
            // on.
            nextButton.SetActive(false);
            maskCollider2Ds[0].transform.localPosition = new Vector2(0, 888);
            // The top mask moves up and the second mask is turned on below it, so only the band
            // between them stays touchable.
            maskCollider2Ds[1].gameObject.SetActive(true);
            maskCollider2Ds[1].transform.localPosition = new Vector2(0, -456);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(140, 208);
            textTransform.sizeDelta = new Vector2(282, 322);
            maskCollider2Ds[0].transform.localPosition = new Vector2(-482, 504);
            maskCollider2Ds[1].transform.localPosition = new Vector2(382, 504);
            // Page 4 places masks to the left and right and turns on a third mask at the bottom,
            // framing a smaller region.
            maskCollider2Ds[2].gameObject.SetActive(true);
            maskCollider2Ds[2].transform.localPosition = new Vector2(0, -744);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(-70, 283);
            textTransform.sizeDelta = new Vector2(280, 70);
            maskCollider2Ds[0].transform.localPosition = new Vector2(-290, 504);
            maskCollider2Ds[1].transform.localPosition = new Vector2(574, 504);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(-15, -143);
            textTransform.sizeDelta = new Vector2(508, 194);
            maskCollider2Ds[0].transform.localPosition = new Vector2(0, 792);
            maskCollider2Ds[1].transform.localPosition = new Vector2(0, -552);
            // Page 6 turns the third mask off, and page 7 turns it back on in a new position.
            maskCollider2Ds[2].gameObject.SetActive(false);
        });
        
        _animations.Add(() =>
        {
            textTransform.localPosition = new Vector2(-15, -143);
            maskCollider2Ds[0].transform.localPosition = new Vector2(-386, 696);
            maskCollider2Ds[1].transform.localPosition = new Vector2(478, 696);
            maskCollider2Ds[2].gameObject.SetActive(true);
            maskCollider2Ds[2].transform.localPosition = new Vector2(0, -648);
        });
        
        
        //checkLines[i] = new Vector2Int(xNum, yNum) -1이면 패스
        var skipValue = new Vector2Int(-1, -1);
        // Pages 0 to 2 hold (-1, -1), so both components are skipped; page 3 holds (-1, 3), so
        // only its y value applies.
        checkLines.Add(skipValue);
        checkLines.Add(skipValue);
        checkLines.Add(skipValue);
        checkLines.Add(new Vector2Int(-1, 3));
        checkLines.Add(new Vector2Int(1, -1));
        checkLines.Add(new Vector2Int(3, -1));
        checkLines.Add(new Vector2Int(-1, 2));
        checkLines.Add(new Vector2Int(2, 1));
    }

    private void PlayAnimation()
    {
        // The text is set before the action runs, so every page, including page 0, shows its text.
        infoText.text = _infoTexts[Page];
        _animations[Page]?.Invoke();
    }
    
    public void NextButton()
    {
        // For example, with 8 XML pages Page stops at 7, and further presses do nothing.
        if (Page + 1 >= _maxPage)
            return;
        ++Page;
        PlayAnimation();
    }

    public bool CanTouch(Vector2 screenPos)
    {
        for (int i = 0; i < maskCollider2Ds.Length; i++)
        {
            // Inactive masks are ignored, so turning a mask off in an action stops it from
            // blocking touches.
            if (!maskCollider2Ds[i].gameObject.activeSelf) 
                continue;
            
            // Collider2D.OverlapPoint tests a world-space point against the collider.
            if (maskCollider2Ds[i].OverlapPoint(screenPos))
                return false;
        }

        // Returns true when no active mask contains the point, including when every mask is
        // inactive.
        return true;
    }
}
