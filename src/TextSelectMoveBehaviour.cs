/*
 * Flashes a "Select Move" prompt and two child arrows while Flash is set. The two phases swap once
 * more than 500 ms have passed since the last swap. One phase shows the text and enables both
 * arrows, tinted with the text's current colour; the other blanks the text and hides the arrows.
 * With Flash off, the arrows stay hidden and the text shows EmptyMoveText. Nothing here clears
 * Flash.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CramGame_Domineering;

public class TextSelectMoveBehaviour : MonoBehaviour {

    private Text text;
    public string SelMoveText = "Select Move";
    public string EmptyMoveText = string.Empty;
    public bool Flash = false;
    long _mseconds_start;
    private string _textToShow = null;

    private GameObject _childArrow;
    private GameObject _childArrow1;


    // Use this for initialization
    void Start () {
        this.text = GetComponent<Text>();
        // The object needs at least two children; children 0 and 1 are the arrows.
        _childArrow = this.transform.GetChild(0).gameObject;
        _childArrow1 = this.transform.GetChild(1).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
        if (Flash) {
            long mSec = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            // _mseconds_start starts at 0, so the first flashing frame swaps at once; _textToShow
            // starts null, which is not EmptyMoveText, so that first swap takes the hiding branch.
            if (mSec - _mseconds_start > 500) {
                if (_textToShow == EmptyMoveText) {
                    _childArrow.GetComponent<Renderer>().material.color = text.color;
                    _childArrow.GetComponent<Renderer>().enabled = true;
                    _childArrow1.GetComponent<Renderer>().material.color = text.color;
                    _childArrow1.GetComponent<Renderer>().enabled = true;
                    _textToShow = SelMoveText;
                } else {
                    _childArrow.GetComponent<Renderer>().enabled = false;
                    _childArrow1.GetComponent<Renderer>().enabled = false;
                    _textToShow = EmptyMoveText;
                }

                this._mseconds_start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
                text.text = _textToShow;
            }
        } else {
            _childArrow.GetComponent<Renderer>().enabled = false;
            _childArrow1.GetComponent<Renderer>().enabled = false;
            text.text = this.EmptyMoveText;
        }
	}
}
