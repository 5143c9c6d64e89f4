/*
 * Moves the speech bubble to whichever rig is speaking: when selected changes, UpdatePos looks up
 * the rig index in speakingList and places the bubble at that rig plus shift and any per-entry
 * shift.
 */
using System.Collections.Generic;
using UnityEngine;

public class Characters : MonoBehaviour
{
    public List<GameObject> rigs;
    public List<int> speakingList;
    public List<Vector3> specificShift;

    public int selected;
    int prevSelect;

    public Vector3 shift;

    SpeechBubbleRenderer sbr;
    void Start()
    {
        sbr = GetComponent<SpeechBubbleRenderer>();
        if (rigs.Count == 0)
        {
            // With no rigs the component turns itself off.
            this.enabled = false;
        }
        prevSelect = selected;
    }

    void Update()
    {
        if(selected != prevSelect)
        {
            UpdatePos();
        }
    }
    public void UpdatePos()
    {
        prevSelect = selected;

        Vector3 pos;
        pos = new Vector3();
        // A selected value past the end of speakingList moves nothing, but prevSelect is still
        // updated.
        if (speakingList.Count > selected)
        {
            pos = rigs[speakingList[selected]].transform.position + shift;
            if (selected < specificShift.Count)
            {
                pos += specificShift[selected];
            }
            sbr.SetForNewPos(pos);
        }
    }
}
