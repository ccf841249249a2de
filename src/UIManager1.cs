/*
 * Holds references to every UI panel, plus the tutorial flag, behind a static instance set in
 * Awake, so other scripts reach the panels through UIManager1.instance. On Start it gives the
 * player's parent object the Animator of the saved hero.
 */
using UnityEngine;

public class UIManager1 : MonoBehaviour
{
    public static UIManager1 instance;
    public GameObject panelHome;
    public InGameView panelInGame;
    public GameObject panelRelive;
    public GameObject panelGameOver;
    public HeroSelectionView panelHeroSelection;

    public Movement parentObject;

    public UIPanel panelShop;
    public UIPanel Lang;

    public bool isTutorial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        parentObject.playerAnimation = panelHeroSelection.InitializeForFirstTime();
    }

    void Update()
    {
    }
}
