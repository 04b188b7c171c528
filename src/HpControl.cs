/*
 * Holds the player's three lives shown by HP_Arr. Hurt removes one, and at zero it stops
 * CupControl and shows either the revival offer or the game-over panel. Revival refills the lives
 * and restarts play after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HpControl : MonoBehaviour
{
    public GameObject[] HP_Arr;
    private int Hp=3;
    private CupControl Cup_Control;
    private GameMessage Game_Message;
    private YomobManage Yomob_Manage;
    private PlayerAnimControl PlayerAnim_Control;
    void Start()
    {
        Cup_Control = FindObjectOfType<CupControl>();
        Game_Message = FindObjectOfType<GameMessage>();
        PlayerAnim_Control = FindObjectOfType<PlayerAnimControl>();
        Yomob_Manage = FindObjectOfType<YomobManage>();
    }

    public void Hurt()
    {       
        Hp--;
        // Hearts are taken from the end of the array: Hp 3 becomes 2 and HP_Arr[2] shrinks out, so
        // HP_Arr needs at least three entries.
        HP_Arr[Hp].GetComponent<ButtonOut>().SetOut();
        if(Hp<1)
        {
            Cup_Control.enabled = false;
            Cup_Control.Message_txt.text = string.Empty;
            if (Yomob_Manage.GetAdsReady()&&!Game_Message.IsLookAds)
            {
                Game_Message.ShowRevivalUI();
            }
            else
            {
                Game_Message.ShowOverUI();
            }
        }
    }

    public void Revival()
    {
        Cup_Control.Message_txt.text = "Revival!!";
        PlayerAnim_Control.SetAnim("An_Replay");
        StartCoroutine(DelayContinue());
        Hp = HP_Arr.Length;
        for(int i=0;i<HP_Arr.Length;i++)
        {
            HP_Arr[i].SetActive(true);
            // ButtonOut left each lost heart inactive at scale 0, so both are restored here.
            HP_Arr[i].transform.localScale = Vector3.one;
        }
    }

    private IEnumerator DelayContinue()
    {
        yield return new WaitForSeconds(1.5f);
        Cup_Control.enabled = true;
    }
}
