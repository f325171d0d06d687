/*
 * Shows which of three tutorial pages is current by giving one indicator image the on sprite and
 * the other two the off sprite. ChangeToTutorial takes a page index of 0, 1 or 2; any other value
 * changes nothing. Each sprite goes through AssetResolution_SpriteDictionaryHolder.GetSprite
 * before use, and both overrideSprite and sprite receive the result.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>   Tutorials scrolling buttons. </summary>
public class TutorialsScrollingButtons : MonoBehaviour
{
    /// <summary>
    /// Any of the three images may be left unassigned; each is checked before use, so a missing one
    /// is skipped while the others still update.
    /// </summary>
    [SerializeField]
    [Header("BUTTONS")]
    private Image _button1;
    [SerializeField]
    private Image _button2;
    [SerializeField]
    private Image _button3;

    /// <summary>
    /// Raw sprites handed to the lookup on each call rather than assigned directly.
    /// </summary>
    [SerializeField]
    [Header("SPRITES")]
    private Sprite _spriteOn;
    [SerializeField]
    private Sprite _spriteOff;
       
    /// <summary>   Change to tutorial. </summary>
    ///
    /// <param name="num">  Number of. </param>
    public void ChangeToTutorial(int num)
    {
        // Index 0: first button on, second and third off.
        if (num == 0)
        {
            if (_button1)
            {
                // In a UI Image an overrideSprite takes precedence over sprite, so setting both
                // keeps what is shown and the base sprite the same.
                _button1.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
                _button1.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
            }
            if (_button2)
            { 
                _button2.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button2.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }
            if (_button3)
            {
                _button3.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button3.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }

        }
        else if (num == 1)
        {
            // Index 1: only the second button shows the on sprite.
            if (_button1)
            {
                _button1.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button1.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }
            if (_button2)
            { 
                _button2.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
                _button2.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
            }
            if (_button3)
            { 
                _button3.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button3.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }
        }
        else if (num == 2)
        {
            // Index 2: only the third button shows the on sprite.
            if (_button1)
            { 
                _button1.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button1.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }
            if (_button2)
            { 
                _button2.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
                _button2.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOff);
            }
            if (_button3)
            {
                _button3.overrideSprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
                _button3.sprite = AssetResolution_SpriteDictionaryHolder.GetSprite(_spriteOn);
            }
        }
    }

}
