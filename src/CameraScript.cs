/*
 * Moves the camera each frame to follow the first tracked object, offset by xDis, yDis and zDis
 * and pulled in by a zoom-based slope. Update restores the default offsets unless the player is in
 * dialogue, then eases zoom toward smoothZoom, then places the camera. For a target named
 * "Player", the camera's height never drops below the ground under it, which is read from its
 * Shadow component. Setting transitioning hands control to Transition, which glides the camera
 * over and turns tracking back on when it arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public List<GameObject> players;//players to track

    public bool tracking = true;

    public float xDis;
    public float xDisDefault;
    public float yDisDefault;
    public float zDisDefault;

    public Vector3 nextPos;
    public Vector3 track;

    public float timeToNext;

    float maxCamSpeed = 10;
    public float bottom;

    float smoothZoomCheck;


    //Info
    public float yDis = 7.4f;
    public float zDis = -10;

    public float zoom = 5;
    public float smoothZoom = 5;
    public float zoomAmount;
    public float zoomSpeedNorm = 1;
    public float zoomSpeed = 1;
    public bool zooming;

    public Vector3 direction = new Vector3(25, 0, 0);
    public float smoothSpeed = 5;
    public float distanceMod = 3;

    public float slopeX;
    public float slopeY;

    public bool transitioning;
    [HideInInspector] public bool rotate;


    public bool overrideX;
    public float xOverride;

    // Start is called before the first frame update
    void Start()
    {
        // The inspector offsets and zoom are saved here as the values ResetDis returns to.
        xDisDefault = xDis;
        yDisDefault = yDis;
        zDisDefault = zDis;
        smoothZoom = zoom;

        if (players.Count == 0)
        {
            players.Add(GameObject.Find("Player"));
        }
        bottom = players[0].transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        ResetDis();
        zoomAdjust();
        trackObject();
        
        if(transitioning)
        {
            Transition();
        }
    }

    void ResetDis()
    {
        // Offsets changed elsewhere only last while the player's state is "diag"; in any other
        // state they are overwritten every frame.
        if(GameObject.Find("Player").GetComponent<PlayerController>().state != "diag")
        {
            xDis = xDisDefault;
            yDis = yDisDefault;
            zDis = zDisDefault;
        }
    }

    void trackObject()
    {
        if (tracking && players[0].name == "Player")
        {
            transform.localEulerAngles = direction;
            track.x = players[0].transform.position.x;
            track.z = players[0].transform.position.z;
            track.y = 0;

            // A result of 0 means no shadow is drawn, so the last ground height is kept.
            if (YTrack(0) != 0)
            {
                bottom = YTrack(0);
            }
            if(players[0].transform.position.y > bottom)
            {
                track.y = SmoothTo(transform.position.y, players[0].transform.position.y, smoothSpeed, distanceMod);
            }
            // track.y stays 0 when the player is at or below the ground height, so the camera
            // eases toward the ground instead.
            if (track.y == 0)
            {
                track.y = SmoothTo(transform.position.y, bottom, smoothSpeed, distanceMod);
            }

            nextPos = track + new Vector3(xDis, yDis, zDis);

            // Higher zoom pulls the camera forward and down; with zDis -10, yDis 7.4 and zoom 5,
            // slopeX is 5 and slopeY 0.74.
            slopeX = (Mathf.Abs(zDis) / 10) * zoom;
            slopeY = (Mathf.Abs(yDis) / 10) * (zoom/5);

            transform.position = nextPos + new Vector3(0, -slopeY, slopeX);
        }
        else if(tracking)
        {
            if (!rotate)
            {
                transform.localEulerAngles = direction;
            }
            track.x = SmoothTo(transform.position.x,players[0].transform.position.x,1,0);
            track.z = SmoothTo(transform.position.z,players[0].transform.position.z,1,0);
            track.y = SmoothTo(transform.position.y,players[0].transform.position.y,smoothSpeed,distanceMod+0.2f);

            nextPos = track + new Vector3(xDis, yDis, zDis);

            slopeX = (Mathf.Abs(zDis) / 10) * zoom;
            slopeY = (Mathf.Abs(yDis) / 10) * (zoom / 5);

            transform.position = nextPos + new Vector3(0, -slopeY, slopeX);

        }
    }

    void zoomAdjust()
    {
        if(zoom != smoothZoom && !zooming)
        {
            zooming = true;
            // Each frame moves zoom by a hundredth of the gap times zoomSpeed; from 5 to 7 at
            // speed 1 that is 0.02 a frame, landing inside the 0.05 band after about 98 frames.
            zoomAmount = (smoothZoom - zoom)/100;
            zoomSpeed = zoomSpeedNorm;

            smoothZoomCheck = smoothZoom;
        }

        if(zooming)
        {
            zoom += zoomAmount * zoomSpeed;
        }

        // A change to smoothZoom during a zoom also ends it, so the next frame restarts with a
        // step sized for the new target.
        if((zooming && zoom >= (smoothZoom-0.05f) && zoom <= (smoothZoom + 0.05f)) || smoothZoomCheck != smoothZoom)
        {
            zooming = false;
        }
    }

   /// <summary>
   /// Steps camPos toward pos by difference/speed plus distanceMod; a pos of exactly 0 leaves
   /// camPos unchanged. With camPos 0, pos 10, speed 5 and distanceMod 3 the result is 5.
   /// </summary>
   float SmoothTo(float camPos, float pos, float speed, float distanceMod)
    {
        if (pos != 0)
        {
            
            float difference = Mathf.Abs(pos - camPos);
            if (camPos > pos)
            {
                camPos -= (difference / speed) + distanceMod;
            }
            else if (camPos < pos)
            {
                camPos += (difference / speed) + distanceMod;
            }
        }

        return camPos;
    }

    /// <summary>
    /// Returns the y of the player's shadow while it is drawn, or 0 otherwise.
    /// </summary>
    float YTrack(int player)
    {
        if(players[0].name == "Player")
        {
            bool draw = players[0].GetComponent<Shadow>().drawShadow;
            float shadowPos = players[0].GetComponent<Shadow>().shadow.transform.position.y;
            if (draw)
            {
                return shadowPos;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    public void Transition()
    {
        tracking = false;
        float spSpeed = 4;
        float overshoot = .01f;

        // A Player-tagged target is approached more slowly, at speed 1.5, with a wider 0.61
        // arrival band.
        if(players[0].tag == "Player")
        {
            overshoot += .6f;
            spSpeed = 1.5f;
        }

        if (!overrideX)
        {
            // x and z ease from the last tracked point, not the camera position, so the glide
            // starts where tracking stopped.
            track.x = SmoothTo(track.x, players[0].transform.position.x, spSpeed, 0);
        }
        if (overrideX)
        {
            track.x = SmoothTo(track.x, xOverride, spSpeed, 0);
        }
        track.z = SmoothTo(track.z, players[0].transform.position.z, spSpeed, 0);
        track.y = SmoothTo(transform.position.y, players[0].transform.position.y, smoothSpeed, distanceMod + 0.2f);

        nextPos = track + new Vector3(xDis, yDis, zDis);

        slopeX = (Mathf.Abs(zDis) / 10) * zoom;
        slopeY = (Mathf.Abs(yDis) / 10) * (zoom / 5);

        transform.position = nextPos + new Vector3(0, -slopeY, slopeX);

        // The transition ends only once zoom has settled and x is inside the arrival band; then
        // normal tracking resumes.
        if(!zooming && Mathf.Abs(track.x - players[0].transform.position.x) < overshoot && players[0].name == "Player")
        {
            transitioning = false;
            tracking = true;
        }
    }
}
