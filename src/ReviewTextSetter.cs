/*
 * Runs a two-step review pop-up. Start writes the localized question and button labels. It wires
 * the first button to NotCase and the second to YesCase, and either click then rewires both
 * through AddListener. After that, the first button only closes the pop-up, and the second opens a
 * store page and then closes. Texts are chosen by SettingMgr.LANGUAGE: 0 for Korean, then English
 * and Japanese; any other value leaves the texts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewTextSetter : MonoBehaviour
{
    [SerializeField] private Text mainText;
    [SerializeField] private Text buttonText1;
    [SerializeField] private Text buttonText2;
    [SerializeField] private Button button1;
    [SerializeField] private Button button2;
    
    [SerializeField] private PopUp popUp;
    
    private void Start()
    {
        // Language value 0 takes the Korean branch, here and in YesCase and NotCase.
        if (SettingMgr.LANGUAGE == 0)
        {
            mainText.text = "이 게임 어떠세요?\n즐거우신가요?";
            buttonText1.text = "그저그래요";
            buttonText2.text = "괜찮군요";
        }
        else if (SettingMgr.LANGUAGE == Language.English)
        {
            mainText.text = "Enjoying this picross?";
            buttonText1.text = "Not really";
            buttonText2.text = "Yes";
        }
        else if (SettingMgr.LANGUAGE == Language.日本語)
        {
            mainText.text = "このゲームはいかが？\n楽しいでしょうか？";
            buttonText1.text = "まあまあ";
            buttonText2.text = "大丈夫ですね";
        }
        
        
        // The first-step listeners are added to whatever listeners the buttons already have, and
        // AddListener replaces all of them after the first click.
        button1.onClick.AddListener(() =>
        {
            NotCase();
            // The text swap happens before rewiring, so the new labels and the new actions take
            // effect together.
            AddListener();
        });
        button2.onClick.AddListener(() =>
        {
            YesCase();
            AddListener();
        });
    }

    public void YesCase()
    {
        if (SettingMgr.LANGUAGE == 0)
        {
            mainText.text = "감사합니다^^?\n평가를 부탁드려도 될까요?";
            buttonText1.text = "다음에 할게요";
            buttonText2.text = "평가해준다";
        }
        else if (SettingMgr.LANGUAGE == Language.English)
        {
            mainText.text = "How about a rating\non the App Store, then?"; 
            buttonText1.text = "No, thanks";
            buttonText2.text = "Ok, sure";
        }
        else if (SettingMgr.LANGUAGE == Language.日本語)
        {
            mainText.text = "ありがとうございます^^\n評価をお願いし求めることができる?";
            buttonText1.text = "後でよ";
            buttonText2.text = "評価してくれる";
        }
        
        // The button sound plays after the texts change, whichever language branch ran.
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
    }

    public void NotCase()
    {
        if (SettingMgr.LANGUAGE == 0)
        {
            mainText.text = "고칠점이 있으면 말씀해 주세요^^\n반영할 수 있도록 하겠습니다.";
            buttonText1.text = "다음에 할게요";
            buttonText2.text = "고칠점 말해준다";
        }
        else if (SettingMgr.LANGUAGE == Language.English)
        {
            mainText.text = "Would you mind giving\nus some feedback?"; 
            buttonText1.text = "No, thanks";
            buttonText2.text = "Ok, sure";
        }
        else if (SettingMgr.LANGUAGE == Language.日本語)
        {
            mainText.text = "修正点があれば教えてください\n反映することができます。";
            buttonText1.text = "後でよ";
            buttonText2.text = "修正点を教えてくれる";
        }
        
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
    }

    private void AddListener()
    {
        // RemoveAllListeners clears the first-step handlers, so a second click can't swap the
        // texts again.
        button1.onClick.RemoveAllListeners();
        button1.onClick.AddListener(() => ClosePopUp());

        button2.onClick.RemoveAllListeners(); // 리스너 삭제
        // In the second step, the second button opens the store page before closing the pop-up.
        button2.onClick.AddListener(() =>
        {
            Review();
            ClosePopUp();
        });
    }

    private void ClosePopUp()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        popUp.ClosePopUp(true);
    }
    
    private void Review()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("basic_button");
        Application.OpenURL("market://details?id=com.milenor.lovepicross1");
    }
}
