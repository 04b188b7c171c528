/*
 * Switches the game scene's panels. GameStart hides the main view and shows the game objects. A
 * revival offer appears when lives run out and an ad is ready, and the game-over panel shows the
 * level reached and the best level from CupControl. Scenes load by build index: 2 for play, 1 for
 * the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMessage : MonoBehaviour
{
    private CupControl Cup_Control;
    public GameObject CupGroup;
    public GameObject Ball;
    public HpControl Hp_Control;
    public GameObject MainView;
    public GameObject GameView;
    public GameObject OverUI;
    public GameObject RevivalUI;
    public Text Level_txt;
    public Text BestLevel_txt;
    public bool IsLookAds;
    // Start is called before the first frame update
    void Start()
    {
        IsLookAds = false;
        Cup_Control = FindObjectOfType<CupControl>();
        Hp_Control = FindObjectOfType<HpControl>();
        Yomob_Manage = FindObjectOfType<YomobManage>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GameStart()
    {
        MainView.SetActive(false);
        GameView.SetActive(true);
        CupGroup.SetActive(true);
        Ball.SetActive(true);
    }

    public void ShowRevivalUI()
    {
        RevivalUI.SetActive(true);
    }

    public void CloseRevivalUI()
    {
        RevivalUI.SetActive(false);
        ShowOverUI();
    }

    private YomobManage Yomob_Manage;
    public void LookAds()
    {
        // Revival is passed as the reward callback. Setting IsLookAds inside it lets HpControl
        // offer revival only once per scene load.
        Yomob_Manage.ShowRewardedAd(Revival);
    }

    public void Revival()
    {
        IsLookAds = true;     
        RevivalUI.SetActive(false);
        Hp_Control.Revival();
    }

    public void ShowOverUI()
    {
        OverUI.SetActive(true);
        Level_txt.text = Cup_Control.Level.ToString();
        BestLevel_txt.text = Cup_Control.BestLevel.ToString();
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene(2);
    }

    public void ChangeToMain()
    {
        SceneManager.LoadScene(1);
    }
}
