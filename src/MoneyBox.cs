/*
 * A UI box that becomes the shared MoneyBox.Instance on Init. Hiding it also asks UIManager to
 * hide the MoneyBox type. Both the back key and its back button pass the press to the Back of
 * whichever box UIManager reports on top.
 */
using UnityEngine;

/// <summary>
/// Money bar over the menu screens, with their back button.
/// </summary>
public class MoneyBox : UIBoxBase
{
    public static MoneyBox Instance;

    public override void Init()
    {
        Instance = this;
    }

    public override void Hide()
    {
        base.Hide();
        UIManager.Instance.Hide(UIBoxType.MoneyBox);
    }

    public override void Back()
    {
        BackOnClick();
    }

    /// <summary>Sends the back button to the screen in front.</summary>
    public void BackOnClick()
    {
        // Only these five box types react; with any other box on top, such as MainInterface, the
        // press does nothing.
        switch (UIManager.Instance.curBoxType)
        {
            case UIBoxType.CharacterDetailBox:
                CharacterDetailBox.Instance.Back();
                break;
            case UIBoxType.CharacterSelectBox:
                CharacterSelectBox.Instance.Back();
                break;
            case UIBoxType.PetBox:
                PetBox.Instance.Back();
                break;
            case UIBoxType.LevelInfoBox:
                LevelInfoBoxControl.Instance.Back();
                break;
            case UIBoxType.LevelSelectBox:
                LevelSelectBox.Instance.Back();
                break;
        }
    }
}
