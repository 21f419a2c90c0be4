/*
 * Cycles a button through parallel lists of option texts and values, showing the current text and
 * outlining it while selected.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SelectionButton : MonoBehaviour {
    public TextMeshProUGUI myText;
    public string currentValue;
    public List<string> optionTexts;
    public List<string> values;

    protected int _currentSelectionIndex;
    protected bool _selected;

    private void Start() {
        currentSelectionIndex = 0;
    }

    /// <summary>
    /// Setting the index updates currentValue and the shown text together, so values and
    /// optionTexts must both hold that index; Start sets 0, which needs both lists non-empty.
    /// </summary>
    public int currentSelectionIndex {
        get { return _currentSelectionIndex; }
        set {
            _currentSelectionIndex = value;
            currentValue = values[value];
            myText.text = optionTexts[value];
        }
    }

    public bool selected {
        get { return _selected; }
        set {
            _selected = value;
            if (value) {
                myText.outlineWidth = 0.5f;
            } else {
                myText.outlineWidth = 0.0f;
            }
        }
    }

    /// <summary>
    /// Wraps at both ends: with three options, positive from 2 goes to 0 and non-positive from 0
    /// goes to 2; a zero direction counts as backward.
    /// </summary>
    public void changeState(float selectionDirection) {
        if (selectionDirection > 0) {
            if (currentSelectionIndex + 1 >= optionTexts.Count) {
                currentSelectionIndex = 0;
            } else {
                currentSelectionIndex++;
            }
        } else {
            if (currentSelectionIndex - 1 < 0) {
                currentSelectionIndex = optionTexts.Count - 1;
            } else {
                currentSelectionIndex--;
            }
        }
    }
}
