/*
 * Turns drags on a UI image into a joystick vector and moves the child knob image to match.
 * Horizontal and Vertical return that vector, falling back to the keyboard axes when the joystick
 * reads zero. A pointer release, or the mission manager's failJlock flag checked every frame,
 * resets the input and the knob to centre.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {

    private Image JBGimage;
    private Image JoystickImage;
    private Vector3 inputVector;

    public MissionManager MManager;

    void Start() {
        JBGimage = GetComponent<Image>();
        JoystickImage = transform.GetChild(0).GetComponent<Image>();

        // Replaces any Inspector assignment with the MissionManager on the object named
        // GameManager.
        MManager = GameObject.Find("GameManager").GetComponent<MissionManager>();
    }
    void Update() {
        if(MManager.failJlock == true) {
            inputVector = Vector3.zero;
            JoystickImage.rectTransform.anchoredPosition = Vector3.zero;
        }
    }

    public virtual void OnDrag(PointerEventData ped) {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(JBGimage.rectTransform, ped.position, ped.pressEventCamera, out pos)) {

            // Expresses the local point as a fraction of the background size.
            pos.x = (pos.x / JBGimage.rectTransform.sizeDelta.x);
            pos.y = (pos.y / JBGimage.rectTransform.sizeDelta.y);

            // Scales by 10 and offsets x by +1 and z by -1; a point at local (0,0) gives (1,0,-1),
            // magnitude about 1.41, clamped below to about (0.71,0,-0.71).
            inputVector = new Vector3(pos.x * 10 + 1, 0, pos.y * 10 - 1);
            inputVector = (inputVector.magnitude > 1) ? inputVector.normalized : inputVector;

            // Knob travel is the input times a quarter of the background size on each axis.
            JoystickImage.rectTransform.anchoredPosition = new Vector3(inputVector.x * (JBGimage.rectTransform.sizeDelta.x / 4), inputVector.z * (JBGimage.rectTransform.sizeDelta.y / 4));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped) {
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped) {
        inputVector = Vector3.zero;
        JoystickImage.rectTransform.anchoredPosition = Vector3.zero;
    }

    /// <summary>
    /// Joystick input wins unless that component is exactly zero.
    /// </summary>
    public float Horizontal() {
        if (inputVector.x != 0) {
            return inputVector.x;
        }
        else {
            return Input.GetAxis("Horizontal");
        }
    }

    public float Vertical() {
        if (inputVector.z != 0) {
            return inputVector.z;
        }
        else {
            return Input.GetAxis("Vertical");
        }
    }
}
