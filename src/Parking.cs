/*
 * Runs a two-stage parking check for the object it sits on. Each frame it casts a ray down the
 * object's negative up axis, and when the hit collider has the expected name it shows DetectionBar
 * and temp and grows the bar. In the ParkingStart stage, a full bar snaps the object to
 * parkingReference, flips parking1, parkingReference and parking2, resets the bar and switches to
 * ParkingFinished. In ParkingFinished, the bar runs only once every child renderer of trail1 is
 * enabled, and a full bar sends SetGameOverWithCrash to the GamePlay object. The complete flag and
 * the bar's x scale carry progress from frame to frame.
 */
using UnityEngine;

public class Parking : MonoBehaviour {

    public enum ParkingStartOrFinished
    {
        ParkingStart,
        ParkingFinished

    }

    /// <summary>
    /// Update switches on this stage; the code only ever sets it to ParkingFinished, so it moves
    /// forward once and never back.
    /// </summary>
    public ParkingStartOrFinished parkingStartOrFinished;

    protected RaycastHit hit;
    private Vector3 pos;

    public GameObject DetectionBar;

    /// <summary>
    /// Guards the bar fill: while it is false no fill can run. A full bar sets it false, and Start
    /// and Resets set it back to true.
    /// </summary>
    private bool complete;
    public GameObject temp;

    private Vector3 curretScale;

    /// <summary>
    /// Holds temp's world position from before the local offset below is applied; every cancelled
    /// or finished fill puts temp back here.
    /// </summary>
    private Vector3 currentPostion;
    private Vector3 TractorLocalPositon;

    public GameObject parkingReference,parkingReference2;

    public GameObject parking1;
    public GameObject parking2;
    public SpriteRenderer button_startMoaning;


    public GameObject trail1;
    public bool freeLevel;

    /// <summary>
    /// Gates the ParkingFinished bar. TrailMeshEnableChecker sets it, and freeLevel forces it to
    /// true.
    /// </summary>
    bool isAllComplete;
    


	void Start () 
    {
        parkingReference = GameObject.FindWithTag("pRef");
        parkingReference2 = GameObject.FindWithTag("pRef2");

        complete = true;

        TractorLocalPositon = new Vector3(-345.1569f, -121.8547f, 193.8554f);

        // The bar starts empty: x scale is 0 with y and z kept, and the fill grows x toward 0.5.
        DetectionBar.transform.localScale = new Vector3(0f, DetectionBar.transform.localScale.y, DetectionBar.transform.localScale.z);


        curretScale = new Vector3(0.8f, 0.8f, 0.8f);
        temp.transform.localScale = curretScale;

        currentPostion = temp.transform.position;

        // currentPostion was read above, before this local offset, so later resets return temp to
        // that earlier world position, not to this offset.
        temp.transform.localPosition = TractorLocalPositon;
        temp.SetActive(false);
	}

    /// <summary>
    /// Repeats Start's setup without the tag lookups, so the second stage begins with complete
    /// true, an empty bar and temp hidden. temp has already been moved back to currentPostion, so
    /// the recaptured position does not change.
    /// </summary>
    private void Resets()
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

   
	void Update () 
    {
        // Forces the finished stage and isAllComplete at the top of every frame. The trail check
        // later in the same frame can still clear isAllComplete.
        if (freeLevel)
        {
            isAllComplete = true;
            parkingStartOrFinished = ParkingStartOrFinished.ParkingFinished;
        }

        
        Debug.Log(isAllComplete);
        // World-space up of this object; both raycasts go along its negative, up to 50 units.
        pos = transform.TransformDirection(Vector3.up);

        // Once finished, the button sprite and its BoxCollider are switched on every frame. The
        // button needs a BoxCollider, or GetComponent returns null here.
        if (parkingStartOrFinished == ParkingStartOrFinished.ParkingFinished)
        {
            button_startMoaning.enabled = true;
            button_startMoaning.gameObject.GetComponent<BoxCollider>().enabled = true;

        }
        
        switch (parkingStartOrFinished)
        {
           
            case ParkingStartOrFinished.ParkingStart:

                

                if (!GamePlayScript.isCrashed)
                {
                    // When the ray hits nothing, neither branch runs, so the bar keeps its state
                    // and any fill in progress continues.
                    if (Physics.Raycast(transform.position, -pos, out hit, 50))
                    {

                        // The name match is exact and case-sensitive. Any other hit clears the bar
                        // and temp, which cancels a fill in progress.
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
                        // The bar fills at 0.3 scale per second, so from 0 it reaches 0.5 after
                        // about 1.67 s. Meanwhile temp slides along its local x at 2.4 units per
                        // second, about 4 units in total.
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
                            // From here on, physics stops driving this body; Resets does not undo
                            // this.
                            rigidbody.isKinematic = true;
                           

                            // Order matters: the snap keeps this object's own height and takes x,
                            // z and rotation from parkingReference before that reference is
                            // toggled.
                            SetParkingLocation(parkingReference);
                            ActiveDeactive(parkingReference);
                            ActiveDeactive(parking1);

                            // Resets puts complete back to true, which the second stage needs
                            // before its fill can start; that stage's checks run from the next
                            // frame.
                            Resets();
                            ActiveDeactive(parking2);
                            parkingStartOrFinished = ParkingStartOrFinished.ParkingFinished;
                          

                        }

                    }
                }
                
                break;


            case ParkingStartOrFinished.ParkingFinished:

                if (!GamePlayScript.isCrashed)
                {
                    if (Physics.Raycast(transform.position, -pos, out hit, 50))
                    {

                        // The second stage looks for a collider named PArking2. trail1 is checked
                        // only when assigned, and the bar is shown only while isAllComplete is
                        // true.
                        if (hit.collider.gameObject.name == "PArking2" && complete)
                        {
                            if (trail1)
                            {
                                TrailMeshEnableChecker(trail1.transform);

                            }
                            
                            if (isAllComplete)
                            {
                                DetectionBar.SetActive(true);
                                temp.SetActive(true);
                            }
                        }
                        else
                        {
                            DetectionBar.transform.localScale = new Vector3(0f, DetectionBar.transform.localScale.y, DetectionBar.transform.localScale.z);
                            temp.transform.position = currentPostion;
                            DetectionBar.SetActive(false);
                            temp.SetActive(false);

                        }
                    }
                    // The fill timing matches the first stage. Here a full bar leaves complete
                    // false, so the message below is sent once.
                    if (DetectionBar.activeSelf && complete && temp.activeSelf)
                    {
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

                            // SendMessage targets the object tagged GamePlay. With the default
                            // options it needs a receiver for SetGameOverWithCrash, or Unity logs
                            // an error.
                            GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
                        }

                    }
                }
                break;

            default:
                 break;
        }
        
       
	}

    /// <summary>
    /// Moves this object over gobject on the ground plane, keeping its own y, and copies gobject's
    /// full rotation.
    /// </summary>
    public void SetParkingLocation(GameObject gobject)
    {

        transform.position = new Vector3(gobject.transform.position.x, transform.position.y, gobject.transform.position.z);
        transform.rotation = gobject.transform.rotation;

    }

    /// <summary>
    /// Flips activeSelf, so calling it twice on the same object restores its state.
    /// </summary>
    private void ActiveDeactive(GameObject gobj)
    {
        if (gobj.activeSelf)
        {
            gobj.SetActive(false);

        }
        else
        {
            gobj.SetActive(true);

        }
    }

    /// <summary>
    /// Counts only direct children, by enumerating the Transform; grandchildren are not included.
    /// </summary>
    public int CountChildren(Transform pTransform)
    {
        int count =0;
        foreach (Transform child in pTransform)
        {
            count ++;
        }
        return count;
    }

    /// <summary>
    /// Sets isAllComplete true only if every child's MeshRenderer is enabled, stopping at the first
    /// disabled one. With no children the flag keeps its old value. Each child needs a
    /// MeshRenderer. For example, three children with the second disabled give false after two
    /// checks.
    /// </summary>
    public void TrailMeshEnableChecker(Transform pTransform)
    {
        int count = pTransform.childCount;

        Debug.Log(count);

        for (int i= 0; i< count;i++)
        {   
            if(pTransform.GetChild(i).gameObject.GetComponent<MeshRenderer>().enabled)
            {
                isAllComplete = true;
            }
            else
            {
                isAllComplete = false;
                break;
            }
        }
    }
}
