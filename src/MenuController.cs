/*
 * Drives the main menu: its public methods swap which panels are active, run the story slideshow
 * with narration clips and captions, and load the "Game" scene. They also toggle an accessibility
 * flag stored in PlayerPrefs under "accessible". Start reads that flag back on each menu load, and
 * PlayerController reads it in the game scene. storyIndex is shared by PlayMenu and StoryAdvance,
 * and it only ever grows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject mainMenuImage;
    public GameObject playMenu;
    public GameObject controllerMenu;
    public GameObject creditsMenu;
    public GameObject creditsImage;
    public Sprite[] storyImages;
    public GameObject storyButton;
    int storyIndex=0;
    public AudioClip[] audioClips;
    public AudioSource audioSource;
    public Text textL;
    public Text textR;
    [SerializeField]
    private AudioSource audios;
    private bool accessibilityEnabled = false;

    [SerializeField]
    private Image accessibilityButton;

    [SerializeField]
    private Sprite[] accessibilityButtons;

    private void Start()
    {
        Cursor.visible = true;
        // A missing key reads as 0, so accessibility starts off; any nonzero stored value counts
        // as on.
        accessibilityEnabled = PlayerPrefs.GetInt("accessible") == 0 ? false : true;
        if (accessibilityEnabled)
        {
            // accessibilityButtons needs at least two sprites: index 1 shows on, index 0 shows
            // off.
            accessibilityButton.sprite = accessibilityButtons[1];
        }
        else
        {
            accessibilityButton.sprite = accessibilityButtons[0];
        }
    }

    /// <summary>
    /// Flips the stored flag and swaps the button sprite to match. It then rereads the field from
    /// PlayerPrefs, so the field always mirrors the saved value.
    /// </summary>
    public void SetAccessibility()
    {
        if (!accessibilityEnabled)
        {
            PlayerPrefs.SetInt("accessible", 1);
            accessibilityButton.sprite = accessibilityButtons[1];
            accessibilityEnabled = PlayerPrefs.GetInt("accessible") == 0 ? false : true;
            
        }
        else
        {
            PlayerPrefs.SetInt("accessible", 0);
            accessibilityButton.sprite = accessibilityButtons[0];
            accessibilityEnabled = PlayerPrefs.GetInt("accessible") == 0 ? false : true;
            
        }

        
    }

    public void PlayMenu()
    {
        mainMenu.SetActive(false);
        mainMenuImage.SetActive(false);
        playMenu.SetActive(true);
        // Plays the clip for the current slide; on first entry storyIndex is 0.
        audioSource.clip = audioClips[storyIndex];
        audioSource.Play();
    }

    public void PlayAudio()
    {
        // Plays whatever clip is set on the serialized audios source, apart from the narration
        // audioSource.
        audios.Play();
    }

    /// <summary>
    /// Each call shows slide storyIndex with clip storyIndex + 1 and its caption; once every slide
    /// has been shown it loads the game.
    /// </summary>
    public void StoryAdvance()
    {
        // With six storyImages, calls with storyIndex 0 to 5 show slides 0 to 5 and play clips 1
        // to 6, and the seventh call loads the game. A slide index above 5 matches no case and
        // keeps the previous caption.
        if (storyIndex >= storyImages.Length)
        {
            StartGame();
        }
        else
        {
            // Clip 0 is the one PlayMenu plays, so this reads one ahead; audioClips needs
            // storyImages.Length + 1 entries.
            audioSource.clip = audioClips[storyIndex + 1];
            audioSource.Play();
            storyButton.GetComponent<Image>().sprite = storyImages[storyIndex];

            switch (storyIndex)
            {
                case 0:
                    textL.text = "The king loved to laugh, and more than anything";
                    textR.text = "took joy in the suffering of his loyal subjects.";
                    break;
                case 1:
                    textL.text = "The people of the land could channel their inner energy";
                    textR.text = "in order to fling their bodies high up into the air.";
                    break;
                case 2:
                    textL.text = "Some people loved using this amazing ability and";
                    textR.text = "tried to fly through the air whenever possible.";
                    break;
                case 3:
                    textL.text = "Once airborne however, the people lost any ability to";
                    textR.text = "maneuver themselves and they often crashed hard.";
                    break;
                case 4:
                    textL.text = "Knowing this, the king setup deadly traps and forced";
                    textR.text = "the people to fly for his personal amusement.";
                    break;
                case 5:
                    textL.text = "You have just received your call from the king.";
                    textR.text = "Will you make him laugh or will you perish?";
                    break;

            }
            // Incremented only after use, so the sprite, clip and caption all refer to the slide
            // just shown.
            storyIndex++;
        }
    }
            /// <summary>
            /// Unlike PlayMenu and CreditsMenu, this leaves mainMenuImage active.
            /// </summary>
            public void ControlsMenu()
    {
        mainMenu.SetActive(false);
        controllerMenu.SetActive(true);
    }

    public void CreditsMenu()
    {
        mainMenu.SetActive(false);
        mainMenuImage.SetActive(false);
        creditsMenu.SetActive(true);

    }

    public void Quit()
    {
        // Application.Quit has no effect inside the Unity editor; it closes only a built player.
        Application.Quit();
    }

    /// <summary>
    /// Hides the credits and controls panels; the play panel is left as it is.
    /// </summary>
    public void Back()
    {   
        mainMenu.SetActive(true);
        mainMenuImage.SetActive(true);    
        creditsMenu.SetActive(false);
        controllerMenu.SetActive(false);
           
    }

    public void StartGame()
    {
        // The name must match a scene included in the build settings, or loading fails.
        SceneManager.LoadScene("Game");
    }
}
