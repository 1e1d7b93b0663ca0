/*
 * AddInfo instantiates the prefab and stores the target and the method names on the new window.
 * Either button destroys the window, then sends its method name to the target if that name is not
 * null.
 */
using UnityEngine;
using UnityEngine.UI;

// A message window (prefab "InfoWindow"); its buttons send the named methods to the target.
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text info;
    public Button yesButton;
    public Button noButton;
    GameObject target;
    string yesMethod, noMethod;

    void Awake()
    {
        yesButton.onClick.AddListener(OnYes);
        noButton.onClick.AddListener(OnNo);
    }

    public static void AddInfo(GameObject target, string message, string yesMethod, bool onlyYes = false, string noMethod = null)
    {
        InfoWindowsCtrl w = ((GameObject)Instantiate(Resources.Load("InfoWindow"))).GetComponent<InfoWindowsCtrl>();
        w.target = target;
        w.yesMethod = yesMethod;
        w.noMethod = noMethod;
        w.info.text = message;
        // With onlyYes set, the No button is hidden, so noMethod can stay null.
        w.noButton.gameObject.SetActive(!onlyYes);
    }

    public static void AddNoAdInfo()
    {
        // Passes a null target and a null yesMethod, so Yes only closes the window and never
        // touches the target.
        AddInfo(null, "No ads available now.\nPlease try again later.", null, true);
    }

    public void OnYes()
    {
        Close(yesMethod);
    }

    public void OnNo()
    {
        Close(noMethod);
    }

    void Close(string method)
    {
        // Unity defers Destroy to the end of the frame, so the SendMessage after it still runs
        // with this window's fields intact.
        Destroy(gameObject);
        if (method != null) target.SendMessage(method);
    }
}
