/*
 * Shows a dialogue board with a speaker sprite and text, and remembers an object and method name
 * to notify when it closes. CloseStory hides the board and sends afterMethod to that object.
 * ClearCloseStory hides it and drops the target, so nothing is notified.
 */
using UnityEngine;

public class StoryBoard : MonoBehaviour {

    public GameObject boardObj;

    public UISprite talkerSprite;

    public UILabel talkLabel;

    private GameObject receivedObject;

    private string afterMethod;

    [HideInInspector]
    public bool isOpened = false;

    public void ShowStory(string talkerSpriteName, string talkContent, GameObject _receivedObject,string _afterMethod) {
        receivedObject = _receivedObject;
        afterMethod = _afterMethod;
        boardObj.SetActive(true);
        talkerSprite.spriteName = talkerSpriteName;
        talkLabel.text = talkContent;
        isOpened = true;
    }

    public void CloseStory() {
        isOpened = false;
        boardObj.SetActive(false);
        if (receivedObject!=null)
        {
            receivedObject.SendMessage(afterMethod);
        }
    }

    public void ClearCloseStory() {
        isOpened = false;
        boardObj.SetActive(false);
        receivedObject = null;
    }

    
}
