using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pet screen's UI: bar highlights, the name texts and the care panels. The panels and name texts
/// are the ones LanguageManager holds.
/// </summary>
public class UIManager : MonoBehaviour
{
    public LanguageManager language;

    public GameObject activityContainer;
    public GameObject blackBackground;
    public GameObject shareButton;
    public GameObject editButton;

    public Image hungerBarContainer;
    public Image healthBarContainer;
    public Image energyBarContainer;

    public WhoCallMe confirmButtonFoodWho;
    public WhoCallMe confirmButtonActivityWho;

    public AudioSource source;
    public AudioClip buyItem;

    public void CleanBarsContainersImages()
    {
        hungerBarContainer.enabled = false;
        healthBarContainer.enabled = false;
        energyBarContainer.enabled = false;
    }

    public void UpdateName()
    {
        language.petName.text = GameData.instance.pet.namePet;
        language.nameOnStatics.text = GameData.instance.pet.namePet;
    }

    public void SetActualNameOnInput()
    {
        language.nameOnInput.text = GameData.instance.pet.namePet;
    }

    public void ShowNoMoneyPanel()
    {
        language.noMoneyPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the care panels, so that the action plays on a clear screen.
    /// </summary>
    public void CleanScreen()
    {
        language.foodPanel.SetActive(false);
        language.activitiesPanel.SetActive(false);
    }

    public void CloseButton()
    {
        CleanScreen();
        blackBackground.SetActive(false);
    }

    public void HomeScreen()
    {
        CloseButton();
        language.noMoneyPanel.SetActive(false);
    }
}
