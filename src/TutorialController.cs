/*
 * Moves a tutorial panel sideways and plays a numbered animation whenever an OnCentreTutorial
 * message arrives, then updates the page indicator buttons. It subscribes in Awake and
 * unsubscribes in OnDestroy, so the listener lasts as long as the component. Start plays the page
 * 0 animation without moving the panel.
 */
using UnityEngine;

/// <summary>   Controller tutorial. </summary>
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Horizontal step per tutorial page: page 2 places the panel at local x = 1000, keeping y and
    /// z.
    /// </summary>
    private const int DISTANCE_TUTORIALS = 500;

    [SerializeField]
    [Header("GAMEOBJECT")]
    private GameObject _tutorialGameObject;
    
    [SerializeField]
    [Header("ANIMATIONS")]
    private Animation _tutorialAnimation;
    [SerializeField]
    private string _nameAnimation;    

    [SerializeField]
    [Header("BUTTONS ANIMATION")]
    private TutorialsScrollingButtons _tutorialScorllingButtons;

    /// <summary>   Awake this object. </summary>
    private void Awake()
    {
        SubscriveEvents();        
    }

    /// <summary>   Starts this object. </summary>
    private void Start()
    {        
        int pos = 0;
        if (_tutorialAnimation)
        {
            // Clip names are the base name followed by the page number, here with 0 appended.
            _tutorialAnimation.Play(_nameAnimation + pos);            
        }
    }

    /// <summary>   Executes the 'destroy' action. </summary>
    private void OnDestroy()
    {        
        UnsubscriveEvents();
    }

    /// <summary>   Subscrive events. </summary>
    private void SubscriveEvents()
    {
        Messenger<int>.AddListener("OnCentreTutorial", PlayAnimation);
    }

    /// <summary>   Unsubscrive events. </summary>
    private void UnsubscriveEvents()
    {
        Messenger<int>.RemoveListener("OnCentreTutorial", PlayAnimation);
    }

    /// <summary>   Play animation. </summary>
    ///
    /// <param name="animation">    The animation. </param>
    private void PlayAnimation(int animation)
    {                
        if (_tutorialGameObject)
        {            
            // Only x changes; page 1 gives x = 500.
            _tutorialGameObject.GetComponent<RectTransform>().localPosition = new Vector3( DISTANCE_TUTORIALS * animation, _tutorialGameObject.GetComponent<RectTransform>().localPosition.y, _tutorialGameObject.GetComponent<RectTransform>().localPosition.z);                        
            _tutorialAnimation.Play(_nameAnimation + animation);                                   
        }

        // Runs even when the panel object is missing, so the indicator buttons still follow the
        // message.
        _tutorialScorllingButtons.ChangeToTutorial(animation);
    }    
}
