/*
 * Lays out a speech bubble of currentX by currentY cells and keeps the text box and camera aligned
 * to it. SetForNewPos places the bubble and records startPos. Update then offsets from startPos by
 * the size, spawns DialoguePiece copies for the cells, and sizes DialogueMaster's text rect. With
 * trackCam set, it also makes the camera follow the text anchor's x. Start leaves the component
 * disabled, and OnDrawGizmos drives Update in the editor while render is set.
 */
using UnityEngine;

public class SpeechBubbleRenderer : MonoBehaviour
{
    [Header("Render in Editor")]
    public bool render;

    [Header("Render in Scene")]
    public bool renderInScene = true;

    bool valueSet;

    public Vector3 startPos;

    public GameObject DialoguePiece;

    public GameObject textAnchor;
    public Vector3 textAnchorAnchor;
    /// <summary>
    /// Offset of the text anchor from this object, measured once in Start; SetForNewPos adds it to
    /// each new position.
    /// </summary>
    Vector3 textAnchorAnchorAnchor;

    public float currentX;
    public float currentY;
    public float sizeX = 5;

    public GameObject cam;
    Vector3 pos;

    DialogueMaster dm;

    Camera cameraMain;
    CameraScript camScr;
    public bool trackCam = true;

    public void Start()
    {
        cameraMain = Camera.main;
        camScr = cameraMain.GetComponent<CameraScript>();

        dm = GetComponent<DialogueMaster>();
        textAnchorAnchorAnchor = textAnchor.transform.position - transform.position;



        SetForNewPos(transform.position);
        enabled = false;
        cam = dm.cam;

    }

    public void Update()
    {


        // The anchor rises a quarter unit per extra row; e.g. currentY 3 lifts it 0.5.
        textAnchor.transform.position = textAnchorAnchor + new Vector3(0, (currentY - 1) * .25f, 0);

        HoverCorrection();


        #region Update Conditions






        //update conidtion
        if ((renderInScene && startPos != new Vector3()) || startPos == new Vector3())
        {
            // The condition reduces to renderInScene or a still-zero startPos, so pieces also
            // spawn before any position is set.
            RenderSpeechBubble();
        }

        #endregion
        ResizeTextMesh(dm.text.rectTransform);

        if (trackCam)
        {
            

            cam.transform.position = new Vector3(textAnchor.transform.position.x, cam.transform.position.y, cam.transform.position.z);
            // With overrideX set, CameraScript is given the anchor's x each frame.
            camScr.overrideX = true;
            camScr.xOverride = textAnchor.transform.position.x;
        }
        else
        {
            camScr.overrideX = false;
        }
    }



    void buildDialogueBox()
    {
        if (currentX < sizeX)
        {
            buildX();
        }
        else
        {
            buildY();
        }
    }

    void HoverCorrection()
    {
        // Each extra column shifts the bubble left 0.25 and each extra row up 0.5; e.g. 3 by 2
        // moves it (-0.5, 0.5, 0) from startPos.
        transform.position = startPos + new Vector3(((currentX - 1) * (-.25f)), (currentY - 1) * (.5f), 0);
    }

    void buildX()
    {
        currentX += 1;
    }

    void buildY()
    {
        currentY += 1;
    }

    public void SetForNewPos(Vector3 h)
    {
        transform.position = h;
        textAnchorAnchor = transform.position + textAnchorAnchorAnchor;
        startPos = transform.position;
    }

    void RenderSpeechBubble()
    {
        #region Place Sprites
        // Pieces sit 0.5 apart. This loop lays a top row of currentX pieces; the next loop lays,
        // for each row, one piece at its start plus currentX more, then returns to the row start
        // and steps down 0.5. All of this repeats on every call.
        for (int j = 0; j < currentX; j += 1)
        {
            if (j == 0)
            {
                pos = transform.position;
            }
            Instantiate(DialoguePiece, pos, Quaternion.identity);
            pos.x += .5f;
        }

        for (int i = 0; i < currentY; i += 1)
        {
            if (i == 0)
            {
                pos = transform.position;
            }

            Instantiate(DialoguePiece, pos, Quaternion.identity);
            int g = 0;
            for (int h = 0; h < currentX; h += 1)
            {
                Instantiate(DialoguePiece, pos, Quaternion.identity);
                pos.x += .5f;
                g += 1;
            }
            pos.x -= g * .5f;
            pos.y -= .5f;
        }
        #endregion
    }

    public void ResizeTextMesh(RectTransform bubbleSprite)
    {
        // Each side is 0.8 plus 0.5 per extra cell; e.g. 3 by 2 gives 1.8 by 1.3.
        bubbleSprite.sizeDelta = new Vector2(.8f + ((currentX - 1) * .5f), .8f + ((currentY - 1) * .5f));
        textAnchor.transform.position = textAnchorAnchor + new Vector3(0, (currentY - 1) * .25f, 0);
    }

    void OnDrawGizmos()
    {
        if (render)
        {
            // valueSet marks an active editor preview, so the positions are captured only once.
            if (!valueSet)
            {
                valueSet = true;
                textAnchorAnchor = textAnchor.transform.position;
                startPos = transform.position;
                // Outside play mode Start has not run, so Update's references are found here.
                dm = GetComponent<DialogueMaster>();
                camScr = Camera.main.GetComponent<CameraScript>();
                cam = dm.cam;
            }
            Update();
        }
        else
        {
            if (valueSet)
            {
                // Turning the preview off runs one Update at 1 by 1 to shrink the layout, then
                // restores the real size and clears the captured positions so the next preview
                // captures them again.
                float startX = currentX;
                float startY = currentY;

                currentX = 1;
                currentY = 1;

                Update();

                currentX = startX;
                currentY = startY;



                valueSet = false;

                textAnchorAnchor = new Vector3();
                startPos = new Vector3();
            }
        }
    }
}
