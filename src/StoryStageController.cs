/*
 * Runs the story page screen: PageController reports page changes, and ChangePage loads that
 * page's big map, fills the texts, builds its stage buttons on first visit, and syncs the toggle,
 * the fade and the reward checker. The toggle, kept in PlayerPrefs, switches between the coloured
 * picture with the epilogue button and the black picture with the unsolved cells. Turning the
 * toggle on also starts the fade. The toggle is interactable only on a fully completed page, and
 * the last page warns when any earlier page is unfinished.
 */
using System.Collections.Generic;
using Picross;
using UnityEngine;
using UnityEngine.UI;

public class StoryStageController : MonoBehaviour
{
    private const int MAX_PAGE = 20;
    private const float IMAGE_CELL_SIZE = 48f;
    private const string ON_OFF_KEY = "Story_OnOff";

    [SerializeField] private PageController pageController;
    [SerializeField] private StoryStage pf_storyStage;
    [SerializeField] private Sprite[] questionMarkSprites;
    [SerializeField] private Sprite saveMark;

    [SerializeField] private GameObject[] pageHolders;

    [SerializeField] private Image mapImage;

    [Space]
    [SerializeField] private Text titleText;
    [SerializeField] private Text mapSizeText;
    [SerializeField] private Text storyNameText;
    [SerializeField] private Text pageText;

    [SerializeField] private OnOffToggle onOffToggle;
    [SerializeField] private GameObject EpilogueButton;
    [SerializeField] private FadeImage fadeImage;

    [SerializeField] private GameObject scrollView;
    [SerializeField] private RectTransform contentRectTransform;
    [SerializeField] private Text infoText;

    [SerializeField] private GameObject lackLastStage;

    [SerializeField] private RewardChecker rewardChecker;
    
    private BigMapData _bigMapData;
    /// <summary>
    /// One flag per page, indexed 0 to MAX_PAGE-1, so each page's cells are instantiated only once.
    /// </summary>
    private bool[] isPageLoad = new bool[MAX_PAGE];

    private void Awake()
    {
        // Loads the starting page's data before any page change, because Start checks it.
        _bigMapData = MonoSingleton<BigMapMgr>.Instance.BigMapDatas[pageController.CurPage];

        // A stored 1 means on; a missing entry counts as off.
        onOffToggle.Init(PlayerPrefs.GetInt(ON_OFF_KEY, 0) == 1);
        onOffToggle.OnChange += SetOnOffButton;
        // Both handlers run on each toggle change: one swaps the picture and cells, and the other
        // fades in or stops the fade.
        onOffToggle.OnChange += FadeImage; 

        pageController.Pages = pageHolders;
        pageController.OnChangePage += ChangePage;
        pageController.Init("StoryPage", MAX_PAGE);
    }

    void Start()
    {
        // When returning from a just-solved map that completes this page, the toggle is forced on
        // and the coloured picture is shown. Clearing the flag stops this from repeating on later
        // visits.
        if (MonoSingleton<MapMgr>.Instance.IsCurMapComplete && _bigMapData.CheckCompleted())
        {
            onOffToggle.SetIsOn(true);
            SetOnOffButton(true);
            MonoSingleton<MapMgr>.Instance.IsCurMapComplete = false;
        }
    }

    private void CreatePage(int page)
    {
        isPageLoad[page] = true;

        _bigMapData = MonoSingleton<BigMapMgr>.Instance.BigMapDatas[page];
        for (int i = 0; i < _bigMapData.MAX_CHILD_COUNT; i++)
        { 
            for (int j = 0; j < _bigMapData.MAX_CHILD_COUNT; j++) 
            {
                MapData mapData = _bigMapData.GetMapData(j, i);

                // Solved cells get no button, which leaves a gap in the grid.
                if (mapData.IsCompleted) continue;

                StoryStage stage = Instantiate(pf_storyStage, pageHolders[page].transform);
                // Column j moves right and row i moves down by 48 units each, so j=2, i=3 gives
                // (96, -144).
                stage.transform.localPosition = new Vector3(IMAGE_CELL_SIZE * j, -IMAGE_CELL_SIZE * i);

                Sprite sprite = null;

                if (mapData.IsSaved)
                {
                    sprite = saveMark;
                }
                else
                {
                    // Alternates the two question marks in a checkerboard: (0,0) uses sprite 0 and
                    // (0,1) uses sprite 1.
                    sprite = questionMarkSprites[(j + i) % 2];
                }

                stage.Init(_bigMapData.GetMapData(j, i), sprite);
            }
        }

        // Fits the grid to a fixed ten-cell span: 20 cells per side scales by 0.5, and 5 scales by
        // 2.
        float scale = 10f / _bigMapData.MAX_CHILD_COUNT;
        pageHolders[page].transform.localScale = Vector3.one * scale;
    }

    private void ChangePage(int page)
    {
        _bigMapData = MonoSingleton<BigMapMgr>.Instance.BigMapDatas[page];
        MonoSingleton<BigMapMgr>.Instance.CurPage = page;

        bool isAllComplete = _bigMapData.CheckCompleted();
        SetText(page);

        if (!isPageLoad[page])
        {
            CreatePage(page);
        }

        // Shows the coloured picture only if the page is complete and the toggle is on. Through
        // SetOnOffButton, this result is also written to the saved toggle state.
        SetOnOffButton(isAllComplete && onOffToggle.IsOn);

        onOffToggle.SetInteractable(isAllComplete);

        // A fade still running from the previous page is cut short, which leaves the image opaque.
        if (fadeImage.IsFading)
        {
            fadeImage.StopFade();
        }

        lackLastStage.SetActive(false);
        // Checks every entry in the list except the last one, and shows the notice as soon as one
        // is unfinished.
        if (page == MAX_PAGE - 1)
        {
            List<BigMapData> bigMapDatas = MonoSingleton<BigMapMgr>.Instance.BigMapDatas;
            for (int i = 0; i < bigMapDatas.Count - 1; i++)
            {
                if (!bigMapDatas[i].CheckCompleted())
                {
                    lackLastStage.SetActive(true);
                    break;
                }
            }
        }

        rewardChecker.ChangePage(page);
    }

    private void SetText(int page)
    {
        string text = "EPISODE_";
        // Pads to two digits: page 0 gives "EPISODE_01" and page 9 gives "EPISODE_10".
        if (page < 9)
        {
            text += 0;
        }
        text += page + 1;

        titleText.text = text;
        mapSizeText.text = _bigMapData.CELL_SIZE + "x" + _bigMapData.CELL_SIZE;

        // Resets the content's vertical position to 0 for each page shown.
        contentRectTransform.localPosition = new Vector3(contentRectTransform.localPosition.x, 0);

        // A finished page shows its info text in the scroll view; an unfinished page shows only
        // its name.
        if (_bigMapData.IsCompleted)
        {
            storyNameText.gameObject.SetActive(false);
            scrollView.SetActive(true);
            infoText.text = _bigMapData.MAP_INFO;
        }
        else
        {
            storyNameText.gameObject.SetActive(true);
            scrollView.SetActive(false);
            storyNameText.text = _bigMapData.MAP_NAME;
        }
        pageText.text = (page + 1) + "/" + MAX_PAGE;
    }

    private void SetOnOffButton(bool value)
    {
        // Acts on the page PageController reports as current, not on a page passed in.
        int page = pageController.CurPage;
        if (value)
        {
            mapImage.sprite = MonoSingleton<BigMapMgr>.Instance.GetColorSprite(page);
            pageHolders[page].SetActive(false);
            EpilogueButton.SetActive(true);
        }
        else
        {
            mapImage.sprite = MonoSingleton<BigMapMgr>.Instance.GetBlackSprite(page);
            pageHolders[page].SetActive(true);
            EpilogueButton.SetActive(false);
        }
        // Saved on every call, including calls from ChangePage and Start, so the last state shown
        // is what the next visit restores.
        PlayerPrefs.SetInt(ON_OFF_KEY, value ? 1 : 0);
    }

    private void FadeImage(bool value)
    {
        // Turning the toggle on fades the image in; turning it off stops the fade and leaves the
        // image opaque.
        if (value)
        {
            fadeImage.StartFade();
        }
        else
        {
            fadeImage.StopFade();
        }
    }
}
