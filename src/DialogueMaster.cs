/*
 * Runs one dialogue sequence on its GameObject. Start gathers the attached Quote components and
 * leaves this component disabled, so Update only runs once it is enabled again. While it runs,
 * each frame advances the timers, reveals currentText one tick at a time into the TextMeshPro
 * field with blip sounds, steers the shared CameraScript, and advances selectedQuote on Space or
 * once the auto-skip delay passes. Each Quote watches selectedQuote and pushes its own text, size
 * and timing into this class. When selectedQuote reaches QuoteNum, the camera and player are
 * restored and the object is destroyed.
 */
using UnityEngine;
using TMPro;

public class DialogueMaster : MonoBehaviour
{
    [Header("Runtime Variables")] public bool active;
    public string currentText;
    /// <summary>
    /// Index of the quote being shown; each Quote compares it with its number, and ResetAndNext is
    /// the only place here that raises it.
    /// </summary>
    public int selectedQuote;
    /// <summary>
    /// Set by a Space press in handleForward and consumed by handleNext later in the same Update.
    /// </summary>
    public bool next;
    Quote[] QuoteCounter;
    int QuoteNum;
    /// <summary>
    /// Added to the Quote count to give QuoteNum, the selectedQuote value that ends the dialogue;
    /// e.g. 3 quotes with QuoteMod -1 end as soon as index 2 is reached.
    /// </summary>
    [Header("Use This in Wonky Scenarios")] public int QuoteMod;

    [HideInInspector]
    public float defaultSpeed;

    [HideInInspector]
    public float defaultTextSize;

    [Header("Settings")]
    public float speed = .5f;
    public float textSize = .2f;

    [HideInInspector]
    public int position;

    public TextMeshProUGUI text;
    float timer;

    [Header(
        "GameObject that camera focuses during dialogue"
    )]
    public GameObject cam;

    public float zoom;
    float storedZoom;

    [Header(
        "Camera Shift"
    )]
    public Vector3 camShift;

    CameraScript camScr;

    [Header(
        "Delay Before Press Z"
    )]
    public float TimeBetweenGo;

    [HideInInspector]
    public float TimeBetweenGoDefault;

    public float timerSkip;
    public bool autoSkip;

    [HideInInspector]
    public bool rotateCam;

    [HideInInspector]
    public GameObject currentTarget;

    SpeechBubbleRenderer sbr;

    public AudioSource speak;

    
    [Header(
        "Controlling Noises"
    )]
    int timerPos;
    int numPos;

    void Start()
    {
        // Forces a blip at least every 6 reveal ticks, even inside a long word.
        numPos = 6;
        speak = gameObject.AddComponent<AudioSource>();
        speak.playOnAwake = false;

        sbr = GetComponent<SpeechBubbleRenderer>();
        // The inspector speed is overwritten with .05 seconds per tick before it is saved as
        // defaultSpeed, so quotes with textSpeed 0 fall back to .05.
        speed = .05f;

        TimeBetweenGoDefault = TimeBetweenGo;

        camScr = Camera.main.GetComponent<CameraScript>();
        GetComponent<SpriteRenderer>().enabled = false;

        QuoteCounter = gameObject.GetComponents<Quote>();
        QuoteNum = (QuoteCounter.Length) + QuoteMod;


        defaultSpeed = speed;
        defaultTextSize = textSize;

        enabled = false;
    }

    void Update()
    {
        // Timers update first so the Space and auto-skip checks see this frame's timerSkip;
        // handleNext runs after handleForward so a press is acted on in the same frame.
        updateTimers();
        handleForward();
        handleCameraSettings();
        handleNext();
        handleAutoSkip();
    }

    void handleAutoSkip()
    {
        if (autoSkip)
        {
            // Auto-skip advances once timerSkip reaches TimeBetweenGo, whether or not the text has
            // finished scrolling.
            if (timerSkip >= TimeBetweenGo)
            {
                next = false;
                timerSkip = 0f;
                ResetAndNext();
            }
        }
    }

    void handleForward()
    {
        // Space only counts once TimeBetweenGo seconds have passed since the last press or
        // advance, so rapid presses cannot skip several quotes.
        if (Input.GetKeyDown(KeyCode.Space) && timerSkip >= TimeBetweenGo)
        {
            next = true;
            timerSkip = 0f;
        }

        if (active)
        {
            if (timer >= speed)
            {
                timer = 0f;
                ScrollText();
            }
        }
    }

    void updateTimers()
    {
        timer += Time.deltaTime;
        timerSkip += Time.deltaTime;
    }

    void handleCameraSettings()
    {
        #region Console
        //camera related stuff
        if (storedZoom == 0)
        {
            // storedZoom is still zero only before the first handoff, so this block saves the
            // camera's zoom for the end and points the camera at cam once.
            camScr.tracking = false;
            storedZoom = camScr.smoothZoom;
            camScr.smoothZoom = zoom;
            if (rotateCam)
            {
                camScr.rotate = true;

            }

            camScr.players[0] = cam;
            camScr.transitioning = true;
        }
        // While active, the camera distances are the defaults plus camShift, re-applied each
        // frame; a zero shift leaves them untouched.
        if (camShift != new Vector3())
        {
            if (active)
            {
                camScr.xDis = camScr.xDisDefault + camShift.x;
                camScr.yDis = camScr.yDisDefault + camShift.y;
                camScr.zDis = camScr.zDisDefault + camShift.z;
            }
        }
        if (currentTarget != null)
        {
            if (active && currentTarget.name == "Meli Rig")
            {
                camScr.xDis = camScr.xDisDefault + camShift.x - .2f;
            }
        }
        #endregion Console
        // Once the last quote has been advanced past, the player leaves the "diag" state, the
        // camera's target, zoom, rotation and x override are restored, and the whole dialogue
        // object is destroyed.
        if (selectedQuote == QuoteNum)
        {
            if (GameObject.Find("Player").GetComponent<PlayerController>().state == "diag")
            {
                GameObject.Find("Player").GetComponent<PlayerController>().state = "none";
            }
            camScr.players[0] = GameObject.Find("Player"); //back to normaliry
            camScr.smoothZoom = storedZoom;
            camScr.tracking = false;
            camScr.rotate = false;
            camScr.transitioning = true;
            camScr.overrideX = false;
            Destroy(this.gameObject);
        }
    }

    void handleNext()
    {
        // The first press while text is still scrolling shows it all at once; a press on fully
        // shown text advances. Both need the bubble rendered, so with it hidden only auto-skip
        // advances.
        if (next && text.text == currentText && sbr.renderInScene)
        {
            next = false;
            ResetAndNext();
        }
        else if (next && sbr.renderInScene)
        {
            text.text = currentText;
            position = currentText.Length;
            next = false;
        }
    }

    void ScrollText()
    {
        timerPos++;
        char[] letters = new char[0];
        letters = currentText.ToCharArray();

        string newText = "";

        // The visible string is rebuilt from the first position characters each tick, then
        // position moves on below.
        for (int i = 0; i < position; i++)
        {
            newText += letters[i];
        }

        text.text = newText;

        if (position < currentText.Length)
        {
            try
            {
                // Blips on the first character after a space; at position 0 the index is -1, and
                // the exception is swallowed so the next check handles that case.
                if (letters[position - 1] == ' ' && position < letters.Length && sbr.renderInScene)
                {
                    PlayNoise();
                    timerPos = 0;
                }
            }
            catch { }

            try
            {
                if (position == 0 && sbr.renderInScene)
                {
                    PlayNoise();
                    timerPos = 0;
                }
            }
            catch { }

            try
            {
                // timerPos counts ticks since the last blip and is reset by every blip.
                if (timerPos >= numPos && sbr.renderInScene)
                {
                    PlayNoise();
                    timerPos = 0;
                }
            }
            catch { }
        }



        // A run of spaces is skipped in one tick, so spaces cost no reveal time; e.g. "Hi  there"
        // at position 2 jumps straight to 4.
        if (position < currentText.Length && letters[position] == " ".ToCharArray()[0])
        {
            while (position < letters.Length && letters[position] == " ".ToCharArray()[0])
            {
                position++;
            }
            return;
        }
        else if (position < currentText.Length)
        {
            position++;
        }
    }

    void ResetAndNext()
    {
        // Advancing clears the text and restarts the reveal; the matching Quote then sees the new
        // selectedQuote and loads its own text.
        selectedQuote += 1;
        text.text = "";
        currentText = "";
        position = 0;
        timer = 0;
    }

    /// <summary>
    /// Each blip plays on the source made in Start, so a blip waits until the last one ends.
    /// </summary>
    void PlayNoise()
    {
        if (!speak.isPlaying)
        {
            try
            {
                // Clip and volume come from currentTarget's NoiseData; if the target or its
                // NoiseData is missing, the exception is caught and "nah" is printed.
                AudioClip a = currentTarget.GetComponent<NoiseData>().getNoise().clipNext;
                speak.clip = a;
                speak.volume = currentTarget.GetComponent<NoiseData>().getNoise().volume;
                speak.Play();
            }
            catch
            {
                print("nah");
            }

        }
    }

}
