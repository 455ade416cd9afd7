/*
 * Single-stage version of the parking check. Each frame, unless the game has crashed, it casts a
 * ray 50 units along the object's negative up axis; on a collider named PArking it shows
 * DetectionBar and temp and grows the bar. A full bar hides both, returns temp to its captured
 * position, clears complete and sends SetGameOverWithCrash with 2 to the GamePlay-tagged object.
 */
using UnityEngine;
public class Parking2 : MonoBehaviour
{

    protected RaycastHit hit;
    private Vector3 pos;

    public GameObject DetectionBar;

    /// <summary>
    /// A full bar sets this false and nothing here resets it, so the fill and the message happen
    /// once per component lifetime.
    /// </summary>
    private bool complete;
    public GameObject temp;

    private Vector3 curretScale;

    private Vector3 currentPostion;
    private Vector3 TractorLocalPositon;

    void Start()
    {
        complete = true;

        TractorLocalPositon = new Vector3(-345.1569f, -121.8547f, 193.8554f);

        DetectionBar.transform.localScale = new Vector3(0f, DetectionBar.transform.localScale.y, DetectionBar.transform.localScale.z);


        curretScale = new Vector3(0.8f, 0.8f, 0.8f);
        temp.transform.localScale = curretScale;

        currentPostion = temp.transform.position;

        temp.transform.localPosition = TractorLocalPositon;
        temp.SetActive(false);

    }

    void Update()
    {

        pos = transform.TransformDirection(Vector3.up);




        if (!GamePlayScript.isCrashed)
        {
            // A miss leaves the bar as it is; a hit on any other collider cancels the fill and
            // empties the bar.
            if (Physics.Raycast(transform.position, -pos, out hit, 50))
            {

                if (hit.collider.gameObject.name == "PArking" && complete)
                {

                    DetectionBar.SetActive(true);
                    temp.SetActive(true);
                }
                else
                {
                    DetectionBar.transform.localScale = new Vector3(0f, DetectionBar.transform.localScale.y, DetectionBar.transform.localScale.z);
                    temp.transform.position = currentPostion;
                    DetectionBar.SetActive(false);
                    temp.SetActive(false);
                }
            }
            if (DetectionBar.activeSelf && complete && temp.activeSelf)
            {
                // At 0.3 per second the bar takes about 1.67 s to reach 0.5, while temp moves 2.4
                // units per second.
                if (DetectionBar.transform.localScale.x < 0.5f)
                {
                    Debug.Log("Enter");
                    DetectionBar.transform.localScale += Vector3.right * 0.3f * Time.deltaTime;
                    temp.transform.Translate(2.4f * Time.deltaTime, 0, 0);

                }
                else
                {
                    DetectionBar.SetActive(false);
                    temp.SetActive(false);
                    temp.transform.position = currentPostion;
                    complete = false;

                    GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
                }

            }
        }

    }


}
