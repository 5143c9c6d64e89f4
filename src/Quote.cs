/*
 * Holds the settings for one line of dialogue, shown while DialogueMaster.selectedQuote equals
 * number. On the first such frame it copies its text, bubble size, timing and camera options into
 * DialogueMaster and SpeechBubbleRenderer, then starts its animations. On every selected frame
 * after that, it keeps the bubble at target plus shift and reapplies camera rotation and shift.
 * Start can take delay from an animation clip's length, so the master auto-skips when that
 * animation ends.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Quote : MonoBehaviour
{
    /// <summary>
    /// Must match the selectedQuote value at which this quote should appear.
    /// </summary>
    public int number;
    [Header("Settings")]
    public int width = 1;
    public int height = 1;
    public float zoom = 1;
    public Vector3 shift = new Vector3(0,1.4f,0);
    public Vector3 camShift = new Vector3(0, 0, 0);

    /// <summary>
    /// Guards the one-time setup so it runs on the first selected frame only.
    /// </summary>
    bool used;
    public string dialogue;
    public float textSpeed;
    public float fontSize;

    [Header(
        "Position Settings"
    )]
    public GameObject target;

    [Header(
    "Animation Settings"
    )]
    public List<string> anim;
    public List<Animator> rig;

    [Header(
        "should camera rotation match the object?"
    )]
    public bool rotate;

    [Header(
    "Turn On/Off Bubble"
    )]
    public bool bubbleRender = true;

    [Header(
    "Use Middle for X of cam?"
    )]
    public bool trackCam = true;

    [Header(
    "Delay until Next"
    )]
    public float delay;
    public bool setDelayOnAnim;

    [HideInInspector]
    public SpeechBubbleRenderer sbr;

    [HideInInspector]
    public DialogueMaster dm; //get the master script that runs everything

    void Start()
    {
        sbr = GetComponent<SpeechBubbleRenderer>();
        dm = GetComponent<DialogueMaster>();

        // Only for hidden-bubble quotes with a rig and an animation name: delay becomes the length
        // of the clip named anim[0], the last match winning.
        if (rig.Count != 0 && !bubbleRender && anim.Count != 0)
        {
            foreach (AnimationClip a in rig[0].runtimeAnimatorController.animationClips)
            {
                if (a.name == anim[0])
                {
                    delay = a.length;
                    setDelayOnAnim = true;
                }
            }
        }
    }

    void Update()
    {
        if(dm.selectedQuote == number && !used)
        {
            used = true;
            sbr.renderInScene = bubbleRender;
            SetMasterSettings(); //set master values based on the variables
            animationSet();
        }

        if(dm.selectedQuote == number)
        {

            setPos(shift, target);
            SetCamera();
        }
        
    }

    void SetCamera()
    {
        //camera related stuff
        if (rotate)
        {
            Camera.main.transform.localEulerAngles = target.transform.localEulerAngles;
        }

        // A zero camShift leaves the master's value alone, so an earlier quote's shift carries
        // over.
        if(camShift != new Vector3(0,0,0))
        {
            dm.camShift = camShift;
        }
    }

    void animationSet()
    {
        // Rigs and animation names pair by index up to the shorter list; an empty name enables the
        // rig without playing anything.
        for (int i = 0; i < Mathf.Min(rig.Count,anim.Count); i++)
        {
            if (rig[i] != null && !rig[i].enabled)
            {
                rig[i].enabled = true;
            }

            if (rig[i] != null && anim[i] != "")
            {
                try
                {
                    rig[i].Play(anim[i]);
                }
                catch
                {
                    Debug.LogError("animation " + anim[i] + " not found in " + rig[i]);
                }
            }
        }
    }

    void setPos(Vector3 shift, GameObject target)
    {
        if (target != null)
        {
            sbr.SetForNewPos(target.transform.position + shift);






        }
    }



    void SetMasterSettings()
    {
        //sets sprite renderer scripted variables
        dm.currentText = dialogue;
        sbr.currentX = width;
        sbr.currentY = height;

        if (target != null)
        {
            dm.currentTarget = target;
        }

        // Auto-skip is used only with a delay taken from an animation; e.g. a 2.5 s clip sets
        // TimeBetweenGo to 2.5. A delay typed in without setDelayOnAnim is ignored here.
        if (setDelayOnAnim && delay != 0 )
        {
            dm.autoSkip = true;
            dm.TimeBetweenGo = delay;
        }
        else
        {
            dm.autoSkip = false;
            dm.TimeBetweenGo = dm.TimeBetweenGoDefault;
        }
        // Zero textSpeed or fontSize means the master's saved default.
        if(textSpeed != 0)
        {
            dm.speed = textSpeed;
        }
        else if(textSpeed == 0)
        {
            dm.speed = dm.defaultSpeed;
        }

        if(fontSize != 0)
        {
            dm.textSize = fontSize;
        }
        else if(fontSize == 0)
        {
            dm.textSize = dm.defaultTextSize;
        }
        #region Console
        dm.zoom = zoom;

        dm.rotateCam = rotate;
        sbr.trackCam = trackCam;


        // The font size is applied straight to the shared text field, so it holds until the next
        // quote sets it.
        dm.text.fontSize = dm.textSize;
        #endregion Console

    }


}
