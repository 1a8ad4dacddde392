using System.Xml;
using Picross;
using UnityEngine;
using UnityEngine.UI;

public class ContentSetter : MonoBehaviour
{
    private const string XML_PATH = "Xml/Epliogue";
    
    [SerializeField] private RectTransform contentRectTransform;
    [SerializeField] private ContentObjects[] _contentObjects;
    
    void Awake()
    {
        // The current big-map page selects both the content object here and the XML entry in
        // SetText.
        ContentObjects contentObject = _contentObjects[MonoSingleton<BigMapMgr>.Instance.CurPage];
        contentObject.Init();
        // Size is read only after Init, because Init computes it from the child images.
        contentRectTransform.sizeDelta = contentObject.Size;
        contentObject.transform.SetParent(contentRectTransform);
        contentObject.transform.localPosition = Vector3.zero;
        contentObject.gameObject.SetActive(true);

        SetText();
    }

    void SetText()
    {
        XmlDocument doc = XmlLoader.Read(XML_PATH);
        XmlNodeList nodeList = doc.DocumentElement.ChildNodes;

        // Korean is the default, and the English and Japanese settings select the other child
        // nodes.
        string path = "./kor";
        if (SettingMgr.LANGUAGE == Language.English) path = "./eng";
        else if(SettingMgr.LANGUAGE == Language.日本語) path = "./jap";
        
        XmlNode curNode = nodeList[MonoSingleton<BigMapMgr>.Instance.CurPage].SelectSingleNode(path);
        // The page text is split on '/', one piece per Text under the content in hierarchy order;
        // for example, "A/B/C" fills three Text components.
        string[] texts = curNode.InnerText.Split('/');
        
        Text[] uiTexts = contentRectTransform.GetComponentsInChildren<Text>();
        for (int i = 0; i < uiTexts.Length; ++i)
        {
            uiTexts[i].text = texts[i];
        }
    }
}
