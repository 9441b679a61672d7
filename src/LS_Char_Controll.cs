/*
 * Drives one character's Animator through paired trigger and bool parameters, shows or hides prop
 * objects to match, and runs a tree-pull loop that drops fruit rigidbodies and later puts them
 * back. Awake publishes the component through the static Instance. Movecharacter tweens the
 * character to an entry of AllAnimController.obj.CakeChar_posi, and on arrival Makeitidle either
 * starts a once-per-second distance poll that reports to WinningConditions.obj.CheckChar or resets
 * the character. Several methods are reached only by name, through Invoke, InvokeRepeating or an
 * iTween oncomplete, so their spelling must stay as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LS_Char_Controll : MonoBehaviour
{
    public  enum AnimName
    {
        Idle, CakeHadle, Stonethrough, TreePulling, Jumping, IdlePulling, HideAnim
    };
  
    public Animator animator;
    public GameObject cakeImg;
    public GameObject StoneImg;
    public GameObject StoneStartPosi;
    public GameObject StoneDropPosi;
    public GameObject StonePosi;
    public GameObject TreeImg;
    private int TreePullCount;
    public GameObject[] FallingFruits;
    /// <summary>
    /// FruitPosi and FruitAngle store each fruit's local position and world Euler angles at Start,
    /// indexed like FallingFruits, so ResetFruits can put fallen fruit back.
    /// </summary>
    private Vector3[] FruitPosi;
    private Vector3[] FruitAngle;
    public static LS_Char_Controll Instance;
    private float Distance;
    public bool isBerryPosi;
    private bool IsDistance;
    private Vector3 Initialpos;
    private bool IsEnabel;
    private bool isAnimating;
    public AnimName AnimState;
    /// <summary>
    /// If several of these components wake, Instance ends up as the last one to run Awake.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        IsEnabel = false;
        FruitPosi = new Vector3[FallingFruits.Length];
        FruitAngle = new Vector3[FallingFruits.Length];
        for (int i = 0; i < FallingFruits.Length; i++)
        {
            FruitPosi[i] = FallingFruits[i].transform.localPosition;
            FruitAngle[i] = FallingFruits[i].transform.eulerAngles;
        }
        TreePullCount = 0;
        if (animator == null)
        {
            if (gameObject.GetComponent<Animator>())
            {
                animator = gameObject.GetComponent<Animator>();
            }
        }
        Debug.Log(FallingFruits.Length);

       // All bools are cleared first, so only the state picked in AnimState is on. The props are
       // then shown to match it: for example, AnimState TreePulling leaves the TreePulling bool
       // true, and TreeImg becomes active.
       StopAllAnims();
        if (AnimState == AnimName.TreePulling)
        {
            
            PlayAndStopAnim("TreePulling", true);
        }
        else if (AnimState == AnimName.HideAnim)
        {
            
            PlayAndStopAnim("HideAnim", true);
        }  
        if (animator.GetBool("CakeHadle") && cakeImg)
            cakeImg.SetActive(true);
        if (animator.GetBool("Stonethrough") && StoneImg)
            StoneImg.SetActive(true);
        if (animator.GetBool("TreePulling") && TreeImg)
            TreeImg.SetActive(true);
            
        // Scenes whose name contains "InGame" start the character at local x -12. Initialpos is
        // captured after this, so Resetcharacternow returns the character here.
        if (SceneManager.GetActiveScene().name.Contains("InGame"))
        {
            Vector3 temp = transform.localPosition;
            temp.x = -12f;
            transform.localPosition = temp;
        }
        Initialpos = transform.position;
	}


    public void ShowTreepullAnim()
    {
        PlayAndStopAnim("TreePulling", true);
    Debug.Log("Play TreePulling.... ");
    }
    public void CakeHandleAnim()
    {

       
        animator.SetTrigger("CakeHadleTr");
        animator.SetBool("CakeHadle", true);

    }

    void StopAllAnims()
    {
        animator.SetBool("CakeHadle", false);
        animator.SetBool("TreePulling", false);
        animator.SetBool("Stonethrough", false);
		animator.SetBool("Idle", false);
        if (cakeImg)
            cakeImg.SetActive(false);
        if (StoneImg)
            StoneImg.SetActive(false);
        if (TreeImg)
            TreeImg.SetActive(false);
        
    }


    void AnimMode()
    {
        isAnimating = true;
    }
    void AfterAnim()
    {
        isAnimating = false;
    }

    /// <summary>
    /// Fires trigger Anim + "Tr" and sets the bool named Anim. "Jump" is the exception: its trigger
    /// is "JumpTr", but it sets the "CakeHadle" bool instead.
    /// </summary>
    public void PlayAndStopAnim(string Anim = "", bool isOn = true)
    {
       
        animator.SetTrigger(Anim + "Tr");
        if (Anim != "Jump")
            animator.SetBool(Anim, isOn);
        else
            animator.SetBool("CakeHadle", isOn);
    }

    /// <summary>
    /// Each call counts one pull. On the second pull fruit 0 drops, on the third fruits 1 and 2
    /// drop, and on the fourth fruit 3 drops, the count returns to 0, the parent's tween stops, and
    /// ResetFruits runs 3 s later. At least four FallingFruits, each with a Rigidbody, are
    /// required.
    /// </summary>
    void CheckTreePullCount()
    {
        TreePullCount++;
        if (TreePullCount == 2)
        {
            FallingFruits[0].GetComponent<Rigidbody>().isKinematic = false;
        }
        else if (TreePullCount == 3)
        {
            FallingFruits[1].GetComponent<Rigidbody>().isKinematic = false;
            FallingFruits[2].GetComponent<Rigidbody>().isKinematic = false;

        }
        else if (TreePullCount == 4)
        {
            FallingFruits[3].GetComponent<Rigidbody>().isKinematic = false;
            TreePullCount = 0;

            FallingFruits[0].transform.parent.GetComponent<All_LS_Animations>().StopTween();
            PlayAndStopAnim("IdlePulling", true);
            Invoke("ResetFruits", 3);
        }

    }

    /// <summary>
    /// Moves the stone under the drop target's parent at the start point, then PerabolicPath
    /// carries it to the target's local position and scale.
    /// </summary>
    void ThroughStore()
    {
        StoneImg.transform.parent = StoneDropPosi.transform.parent;
        StoneImg.transform.position = StoneStartPosi.transform.position;

        PerabolicPath.FollowTarget(StoneImg, MovePath.Perabolic, StoneDropPosi.transform.localPosition, 10, StoneDropPosi.transform.localScale, StoneDropPosi.transform.parent,1);

    }


    /// <summary>
    /// Puts the stone back under StonePosi's parent at StonePosi's position and replays
    /// Stonethrough.
    /// </summary>
    void AfterStoneAnim()
    {
        StoneImg.transform.parent = StonePosi.transform.parent;
        StoneImg.transform.position = StonePosi.transform.position;
        PlayAndStopAnim("Stonethrough", true);
    }


    void ResetFruits()
    {

        // Only fruit that fell, that is non-kinematic ones, are restored. Each is frozen, put
        // back, and scaled up from zero over 1 s with a delay of 0.1 s per index, so index 3
        // starts at 0.3 s.
        for (int i = 0; i < FallingFruits.Length; i++)
        {
            if (!FallingFruits[i].GetComponent<Rigidbody>().isKinematic)
            {
                FallingFruits[i].GetComponent<Rigidbody>().isKinematic = true;
                FallingFruits[i].transform.localPosition = FruitPosi[i];
                FallingFruits[i].transform.eulerAngles = FruitAngle[i];
                iTween.ScaleFrom(FallingFruits[i], iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1, "delay", 0.1 * i, "islocal", true));
            }
        }

        // Two seconds later resetPullAnim restarts the pull animation and the parent's rotation.
        Invoke("resetPullAnim", 2);
    }
    void resetPullAnim()
    {
      
        animator.SetTrigger("TreePullingTr");
        animator.SetBool("TreePulling", true);
        FallingFruits[0].transform.parent.GetComponent<All_LS_Animations>().OnRotate();

    }


    public void PlayDefaultAnim()
    {

        
        iTween.Resume(gameObject);
        PlayAndStopAnim("CakeHadle", true);
    }
    public Vector3 GetCakePosition()
    {
        // Requires cakeImg to have a child named CherryPosi.
        GameObject cherry = cakeImg.transform.FindChild("CherryPosi").gameObject;
       return cherry.transform.position;
    }

    public void ShowStraberry()
    {
        if (cakeImg.transform.FindChild("CherryPosi"))
        {
            GameObject cherry = cakeImg.transform.FindChild("CherryPosi").gameObject;
            if (cherry.GetComponent<SpriteRenderer>())
            {
                cherry.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    void HideStraBerry()
    {
        if (cakeImg.transform.FindChild("CherryPosi"))
        {
            GameObject cherry = cakeImg.transform.FindChild("CherryPosi").gameObject;
            if (cherry.GetComponent<SpriteRenderer>())
            {
                cherry.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

    }
         /// <summary>
         /// Travel takes this many seconds with linear easing, so speed grows with distance.
         /// </summary>
         float timeToTravel = 18f;
   
    public void ScaleTheChar()
    {
        // Scales from local y 18 back to the current scale in 0.3 s.
        iTween.ScaleFrom(gameObject, iTween.Hash("y", 18, "time", 0.3, "islocal", true));



    }
    /// <summary>
    /// Holds the target index of the last Movecharacter call, which Makeitidle reads on arrival.
    /// </summary>
    int Idlecount;
    public void Movecharacter(int number, float delayvalue = 0)
        {

        PlayAndStopAnim("CakeHadle", true);
        // Only x is tweened. Makeitidle runs after delayvalue plus timeToTravel.
        iTween.MoveTo(gameObject, iTween.Hash("x", AllAnimController.obj.CakeChar_posi[number].transform.position.x, "time", timeToTravel, "delay", delayvalue, "easetype", iTween.EaseType.linear, "oncomplete", "Makeitidle", "islocal", true));
        Idlecount = number;

        // A move toward index 2 stops any poll started after arriving at index 0.
        if (number == 2)
        {
            CancelInvoke("Checkdistance");
        }

    }
    void Makeitidle()
    {
        PlayAndStopAnim("Idle", true);
        // Arriving at index 0 starts polling, and arriving at index 2 or higher resets the
        // character. Arriving at index 1 only plays Idle.
        if (Idlecount == 0)
        {
            InvokeRepeating("Checkdistance", 0f, 1f);
        }
        else
        if (Idlecount >= 2)
        {
            Resetcharacternow();
        }
    }

    void Checkdistance()
    {
       
        // Once IsDistance is set, Distance is no longer recomputed, so each later tick still sees
        // the value below 1 and calls CheckChar again every second. This continues until
        // Resetcharacternow or a move to index 2 cancels the poll.
        if (!IsDistance)
        {
            Distance = Vector3.Distance(gameObject.transform.position, AllAnimController.obj.CakeChar_posi[0].transform.position);
        }
       
        if (Distance < 1)
        {
            isBerryPosi = true;
            IsDistance = true;
            WinningConditions.obj.CheckChar();
        }
    }

    /// <summary>
    /// Clearing IsDistance lets the next poll measure the distance again.
    /// </summary>
    void Resetcharacternow()
    {
        transform.position = Initialpos;
        isBerryPosi = false;
        IsDistance = false;
		HideStraBerry();
        CancelInvoke("Checkdistance");
    }
}
