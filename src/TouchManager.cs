/*
 * Turns each frame's mouse or touch input into touch, hold and release events. Each event carries
 * the finger id and all physics hits along a ray from the main camera through that finger's screen
 * position. A lazily created singleton keeps the ids pressed so far and the previous frame's
 * fingers. A persistent component calls its Update every frame, and that Update compares the
 * current fingers with the kept ids to choose an event.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One contact: id -1 is the left mouse button, any other id is a touch's fingerId.
/// </summary>
public class Finger {
    public Vector3 position;
    public int id;
}

public class TouchManager  {
    public delegate void FingerEvent(int fingerID, RaycastHit[] hits);
    private static TouchManager _instance;
    event FingerEvent _OnTouch;
    event FingerEvent _OnRelease;
    event FingerEvent _OnHold;
    /// <summary>
    /// Ids that are down and not yet released; an id found here makes its next sighting raise
    /// OnHold instead of OnTouch.
    /// </summary>
    List<int> _fingersUnderPressure;
    /// <summary>
    /// The previous Update's fingers, kept so a release can be raycast from where the finger was
    /// last seen.
    /// </summary>
    List<Finger> lastFingers;
	
    /// <summary>
    /// Creates the instance on first use, and on every call recreates the updater if it or its
    /// GameObject is gone.
    /// </summary>
    public static TouchManager Instance () {
        if (_instance == null) {
            _instance = new TouchManager();
        }
        if (TouchManagerUpdater.Instance() == null || TouchManagerUpdater.Instance().gameObject == null) {
            TouchManagerUpdater.Init();
        }
		
        return _instance;
    }
	
    public event FingerEvent OnTouch {
        add{
            _OnTouch += value;
        }
        remove {
            _OnTouch -= value;
        }
    }
    public event FingerEvent OnRelease {
        add{
            _OnRelease += value;
        }
        remove {
            _OnRelease -= value;
        }
    }
    public event FingerEvent OnHold {
        add{
            _OnHold += value;
        }
        remove {
            _OnHold -= value;
        }
    }
    enum PLATAFORM
    {
        UNDETECTED = -1,
        MAC_PC_EDITOR = 0, //MAC/PC Unity Editor
        IPHONE = 1, // iPhone/iPod/iPad
        ANDROID = 2  // Android

    };
    List<int> fingersUnderPressure {
        get {
            if(_fingersUnderPressure == null) {
                _fingersUnderPressure = new List<int>();
            }
            return _fingersUnderPressure;
        }
    }
	
	
    public void Update () {
        List<Finger> fingersOnScreen = fingers;
        for (int i = 0; i < fingersOnScreen.Count; i++) {
            if (fingersOnScreen[i] != null) {
                RaycastHit[] hits = new RaycastHit[0];
                if (Camera.mainCamera != null) {
                    Ray ray = Camera.mainCamera.ScreenPointToRay(fingersOnScreen[i].position);
                    hits = Physics.RaycastAll(ray);
                }
                // A new id is recorded and raises OnTouch; each later frame it stays down raises
                // OnHold.
                if(fingersUnderPressure.Contains(fingersOnScreen[i].id)) {
                    if(_OnHold != null) { 
                        _OnHold(fingersOnScreen[i].id, hits);
                    }
                } else {
                    fingersUnderPressure.Add(fingersOnScreen[i].id);
                    if(_OnTouch != null) { 
                        _OnTouch(fingersOnScreen[i].id, hits);
                    }
                }
            }
        }
        if (fingersUnderPressure.Count > 0) {
            // Walks backwards so RemoveAt does not shift entries still to visit; an id no longer
            // found is released.
            for (int i = fingersUnderPressure.Count - 1; i >= 0; i--) {
                if (GetFingerByID(fingersUnderPressure[i]) == null) {
                    RaycastHit[] hits = new RaycastHit[0];
                    // The lifted finger is gone from Input, so its ray uses last frame's position;
                    // if absent there, hits stays empty.
                    if(lastFingers != null) {
                        for (int j = 0; j < lastFingers.Count; j++) {
                            if (lastFingers[j].id == fingersUnderPressure[i]) {
                                if (Camera.mainCamera != null) {
                                    Ray ray = Camera.mainCamera.ScreenPointToRay(lastFingers[j].position);
                                    hits = Physics.RaycastAll(ray);
                                }
                                break;
                            }
                        }
                    }
                    if(_OnRelease != null) { 
                        _OnRelease(fingersUnderPressure[i], hits);
                    }
                    fingersUnderPressure.RemoveAt(i);
                }
            }
        }
        // Stored after releases so the next frame can locate this frame's positions.
        lastFingers = fingersOnScreen;
    }
	
    /// <summary>
    /// Returns UNDETECTED, so touching and fingers take the mouse branch.
    /// </summary>
    static PLATAFORM GetPlataform() {
        return PLATAFORM.UNDETECTED;
    }
	
    public static bool touching {
        get {
            int touchNumb = 0;
            PLATAFORM _plataform = GetPlataform();
            if(_plataform == PLATAFORM.IPHONE || _plataform == PLATAFORM.ANDROID) {
                touchNumb = Input.touches.Length;
            } else {
                touchNumb = Input.GetMouseButton(0) ? 1 : 0;
            }

            return touchNumb > 0;
        }
    }
    /// <summary>
    /// Id -1 yields a new mouse finger while the button is held; other ids are searched in
    /// Input.touches. Null when the contact is not down.
    /// </summary>
    public static Finger GetFingerByID (int id) {
        if(id == -1) {
            if(Input.GetMouseButton(0)) {
                Finger f = new Finger();
                f.position = Input.mousePosition;
                f.id = -1;
                return f;
            }
        } else {
            foreach(Touch t in Input.touches) {
                Finger f = new Finger();
                f.position = new Vector3(t.position.x, t.position.y, 0);
                f.id = t.fingerId;
                if(f.id == id) return f;
            }
            return null;
        }
        return null;
    }
    /// <summary>
    /// Builds new Finger objects on every read; empty when nothing is pressed.
    /// </summary>
    public static List<Finger> fingers {
        get {
            PLATAFORM _plataform = GetPlataform();
            List<Finger> allFingers = new List<Finger>();
            if(touching) {
                if(_plataform == PLATAFORM.IPHONE || _plataform == PLATAFORM.ANDROID) {
                    foreach(Touch t in Input.touches) {
                        Finger f = new Finger();
                        f.position = new Vector3(t.position.x, t.position.y, 0);
                        f.id = t.fingerId;
                        allFingers.Add(f);
                    }
                } else {
                    if(Input.GetMouseButton(0)) {
                        Finger f = new Finger();
                        f.position = Input.mousePosition;
                        f.id = -1;
                        allFingers.Add(f);
                    }
                }
            }

            return allFingers;
        }
    }
	
}
