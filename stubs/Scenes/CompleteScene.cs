// Stand-in for the Complete scene (engine asset): the solved map's picture and name, the list button and the
// review pop-up.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Build;

namespace Scenes
{
    internal static class CompleteScene
    {
        public static void Build()
        {
            Transform canvas = Obj("CompleteCanvas", null, 540, 960).transform;
            CompleteMapImage mapImage = Add<CompleteMapImage>("CompleteMapImage", canvas, 0, 200);
            mapImage.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            Set(mapImage, "completeAni", Obj("CompleteAni", canvas, 0, 200, false));
            Set(mapImage, "nameText", Text("NameText", canvas, "", 0, -400));
            Set(mapImage, "listButton", Button("ListButton", canvas, mapImage.ListButton, 0, -700, false).gameObject);

            PopUp reviewPopUp = PopUp("ReviewPopUp", canvas, out Transform panel);
            ReviewTextSetter review = Add<ReviewTextSetter>(reviewPopUp.gameObject);
            Set(review, "mainText", Text("ReviewText", panel, "", 0, 150));
            Button button1 = NewButton("ReviewButton1", panel, -200, -150);
            Button button2 = NewButton("ReviewButton2", panel, 200, -150);
            Set(review, "buttonText1", Text("ReviewButton1Text", button1.transform));
            Set(review, "buttonText2", Text("ReviewButton2Text", button2.transform));
            Set(review, "button1", button1);
            Set(review, "button2", button2);
            Set(review, "popUp", reviewPopUp);
            Set(mapImage, "reviewPopUp", reviewPopUp);
        }
    }
}
