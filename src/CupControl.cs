/*
 * Runs shell-game rounds with three cups: the cups drop into place, the ball is parented under
 * one, the cups are shuffled Num times, and the player picks a slot with the buttons. Update
 * drives three flag-guarded phases, IsInit (drop), IsMove (shuffle) and IsOpen (lift and judge),
 * each lerping with its own 0-to-1 timer. Coroutines start the next phase after a delay. A correct
 * pick raises Level, which sets the next shuffle count and speed; a miss costs a life through
 * HpControl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupControl : MonoBehaviour
{
    /// <summary>
    /// CurrnetIndex is the slot a cup stands in and TargetIndex is where the running shuffle moves
    /// it; both index PosArr. A non-null Ball marks the cup that wins when opened.
    /// </summary>
    [System.Serializable]
    public class CupMoveData
    {
        public GameObject CupObj;
        public int CurrnetIndex;
        public int TargetIndex;
        public GameObject Ball;
    }
    public float Timer;
    public CupMoveData[] CupMove_Data;
    public float[] PosArr;
    public float Speed = 2;

    public bool IsMove;
    public int Num;
    private int TargetNum;
    public GameObject Ball;

    public bool IsInit;
    public float InitTimer;

    public bool IsOpen;
    public float OpenTimer;

    public int SelectIndex;

    public Text Message_txt;
    public Text Level_txt;
    public int Level;
    public int BestLevel;

    public GameObject[] Button_Arr;

    private HpControl Hp_Control;

    private AudioControl Audio_Control;

    PlayerAnimControl PlayerAnim_Control;

    LevelDisplayControl LevelDisplay_Control;
    // Start is called before the first frame update
    void Start()
    {
        LevelDisplay_Control = FindObjectOfType<LevelDisplayControl>();
        PlayerAnim_Control = FindObjectOfType<PlayerAnimControl>();
        Audio_Control = FindObjectOfType<AudioControl>();
        Hp_Control = FindObjectOfType<HpControl>();
        for(int i=0;i<CupMove_Data.Length;i++)
        {
            CupMove_Data[i].CurrnetIndex = i;
            CupMove_Data[i].TargetIndex = i;          
        }
        Level = 1;
        Speed = 2f;
        BestLevel = PlayerPrefs.GetInt("BestLevel");
        StartCoroutine(init(0.5f));
    }

    // Update is called once per frame
    void Update()
    {
        if(IsInit)
        {
            // Doubling the frame time makes the drop from y 1.37 to 0 take half a second; Speed
            // does not affect this phase.
            InitTimer += Time.deltaTime*2f;
            for(int i=0;i<CupMove_Data.Length;i++)
            {
                CupMove_Data[i].CupObj.transform.position = Vector3.Lerp(new Vector3(CupMove_Data[i].CupObj.transform.position.x, 1.37f, transform.position.z), new Vector3(CupMove_Data[i].CupObj.transform.position.x, 0, transform.position.z), InitTimer);
            }
            if(InitTimer>=1.0)
            {
                IsInit = false;
                // The ball always goes to element 1 of CupMove_Data, wherever that cup stands, and
                // is parented so it follows the cup's moves.
                CupMove_Data[1].Ball = Ball;
                Ball.transform.SetParent(CupMove_Data[1].CupObj.transform);
                StartCoroutine(RandomPos(1.5f));
            }
        }

        if(IsOpen)
        {
            // Speed scales the lift: at Speed 2 the cups rise in half a second, and at the cap of
            // 10 in a tenth.
            OpenTimer += Time.deltaTime * Speed;
            for (int i = 0; i < CupMove_Data.Length; i++)
            {
                CupMove_Data[i].CupObj.transform.position = Vector3.Lerp(new Vector3(CupMove_Data[i].CupObj.transform.position.x, 0, transform.position.z), new Vector3(CupMove_Data[i].CupObj.transform.position.x, 1.37f, transform.position.z), OpenTimer);
            }
            if (OpenTimer >= 1.0)
            {
                IsOpen = false;
                for (int i=0;i<CupMove_Data.Length;i++)
                {
                    // SelectIndex is a slot, so the cup now standing in that slot is judged, not
                    // the cup with that array index.
                    if(CupMove_Data[i].CurrnetIndex==SelectIndex)
                    {
                        if(CupMove_Data[i].Ball!=null)
                        {
                            Audio_Control.GoodAudioPlay();
                            Message_txt.text = "Good!!";
                            Levelup();
                            StartCoroutine(init(1.5f));
                        }
                        else
                        {
                            Audio_Control.BadAudioPlay();
                            Message_txt.text = "Bad!!";
                            Hp_Control.Hurt();
                            // Hurt may disable this component. The init coroutine still runs,
                            // since disabling a MonoBehaviour does not stop its coroutines, but
                            // Update stays idle until HpControl re-enables it.
                            StartCoroutine(init(1.5f));
                        }
                        break;
                    }
                }
            }
        }
        

        if(IsMove)
        {
            Message_txt.text = "Wait...";
            Timer += Time.deltaTime * Speed;
            for(int i=0;i<CupMove_Data.Length;i++)
            {
                CupMove_Data[i].CupObj.transform.position = Vector3.Lerp(new Vector3(PosArr[CupMove_Data[i].CurrnetIndex] ,CupMove_Data[i].CupObj.transform.position.y, CupMove_Data[i].CupObj.transform.position.z),new Vector3(PosArr[CupMove_Data[i].TargetIndex], CupMove_Data[i].CupObj.transform.position.y, CupMove_Data[i].CupObj.transform.position.z),Timer);
            }

            if(Timer>=1.0f)
            {
                for (int i = 0; i < CupMove_Data.Length; i++)
                {
                    CupMove_Data[i].CurrnetIndex = CupMove_Data[i].TargetIndex;
                }
                Num--;
                IsMove = false;
                // Num counts the shuffles left. Before the first Levelup, TargetNum is still 0, so
                // the first round shuffles once: Num goes from 0 to -1 here and the buttons
                // appear.
                if(Num>0)
                {
                    StartCoroutine(RandomPos(0f));
                }
                else
                {
                    Message_txt.text = "Where the Ball??";
                    ShowAllButton();
                }
                
            }
        }

        if(Input.GetMouseButtonDown(0))
        {
        }
    }

    public void Levelup()
    {
        Level++;
        if(PlayerPrefs.GetInt("BestLevel")<Level)
        {
            PlayerPrefs.SetInt("BestLevel", Level);
            BestLevel = Level;
        }
        // Going from Level 4 to 5 gives TargetNum 6 and Speed 5/2+1 = 3 by integer division.
        // Levels 2 and 3 give Speed 2, and from Level 18 on Speed is 10 or clamped to 10.
        TargetNum = Level+1;
        Speed = (Level / 2) + 1;
        Speed = Mathf.Clamp(Speed, 2f, 10f);
        Level_txt.text = "Level " + Level.ToString();
        LevelDisplay_Control.LevelUpEffect();
    }

    public IEnumerator init(float WaitTimer)
    {
        yield return new WaitForSeconds(WaitTimer);
        PlayerAnim_Control.SetAnim("An_Hide");
        IsInit = true;
        InitTimer = 0f;
        Num = TargetNum;       
    }

    public void Select(int _Index)
    {
        Ball.transform.SetParent(null);
        SelectIndex = _Index;
        IsOpen = true;
        OpenTimer = 0f;
        // Each four levels move to the next player animation: Level 9 gives index 2, and the clamp
        // keeps high levels on the last name.
        int Index = Level/4;
        Index = Mathf.Clamp(Index, 0, PlayerAnim_Control.Name_Arr.Length - 1);
        PlayerAnim_Control.SetAnim(Index);
    }

    public void HideAllButton()
    {
        for(int i=0;i<Button_Arr.Length;i++)
        {
            Button_Arr[i].SetActive(false);
        }
    }

    public void ShowAllButton()
    {
        for (int i = 0; i < Button_Arr.Length; i++)
        {
            Button_Arr[i].SetActive(true);
        }
    }

    private IEnumerator RandomPos(float WaitTimer)
    {
        yield return new WaitForSeconds(WaitTimer);
        // Each draw removes the chosen slot, so the targets form a permutation and no two cups
        // head for the same slot. CupMove_Data must not hold more than three entries, or the list
        // runs empty.
        List<int> tempIndex = new List<int>() { 0,1,2};
        for (int i = 0; i < CupMove_Data.Length; i++)
        {
            int v = Random.Range(0, tempIndex.Count);
            CupMove_Data[i].CurrnetIndex = CupMove_Data[i].TargetIndex;
            CupMove_Data[i].TargetIndex = tempIndex[v];
            tempIndex.RemoveAt(v);
        }
        IsMove = true;
        Timer = 0f;
        HideAllButton();
    }
}
