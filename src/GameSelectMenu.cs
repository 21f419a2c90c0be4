/*
 * Shows one option image at a time and steps through them with wrap-around; Start shows the image
 * at activeIndex.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSelectMenu : MonoBehaviour
{
    public List<GameObject> optionImages;
    public List<string> optionNames;
    public int activeIndex;

    void Start()
    {
        SetActiveOption(activeIndex);
    }

    public void IncrementMenuOption(int incrementDirection)
    {
        activeIndex += incrementDirection;

        // With 3 images, index 0 stepped by -1 becomes 2 and index 2 stepped by +1 becomes 0; only
        // steps of one wrap correctly.
        if (activeIndex < 0)
        {
            activeIndex = optionImages.Count - 1;
        }
        else if (activeIndex == optionImages.Count)
        {
            activeIndex = 0;
        }

        SetActiveOption(activeIndex);
    }

    void SetActiveOption(int targetOptionIndex)
    {
        for (int i = 0; i < optionImages.Count; i++)
        {
            // Visibility follows the activeIndex field, so only that image is shown.
            optionImages[i].SetActive(i == activeIndex);
        }
    }
}
