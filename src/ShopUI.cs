/*
 * Binds the shop screen's four gold purchase buttons and its back button by name at Start and
 * routes every click through OnClick. Only the back button acts: it fires the Animator's Leave
 * trigger, so leaving the shop is left to the animation controller. Hashtable order is not
 * insertion order, which does not matter because each button gets its own listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ShopUI : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        bindBtnEvents();
    }
    private void bindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("buyGoldBtn1", "Button");
        hashtable.Add("buyGoldBtn2", "Button");
        hashtable.Add("buyGoldBtn3", "Button");
        hashtable.Add("buyGoldBtn4", "Button");
        hashtable.Add("backBtn", "Button");
        foreach (DictionaryEntry de in hashtable)
        {
            string name = de.Key as string;
            string type = de.Value as string;
            Debug.Log(name);
            GameObject btnObj = GameObject.Find(name);
            if (type == "Button")
            {
                Button button = btnObj.GetComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    // btnObj is a new local in each iteration, so each lambda captures its own
                    // button.
                    OnClick(btnObj);
                });
            }
            else if (type == "Toggle")
            {
                Toggle toggle = btnObj.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener((isOn) =>
                {
                });
            }
        }
    }
    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "removeAdBtn":
                break;
            case "buyGoldBtn1":
                break;
            case "buyGoldBtn2":
                break;
            case "buyGoldBtn3":
                break;
            case "buyGoldBtn4":
                break;
            case "backBtn":
                Debug.Log("back");
                // Expects an Animator on this same object with a trigger parameter named Leave.
                GetComponent<Animator>().SetTrigger("Leave");
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }

    }
}
