/*
 * A discount offer page that hides itself on Awake, plays its open animation when activated, and
 * on Start shows the current sale images on its two renderers. Going back closes it and has
 * TargetBoard hide the discount.
 */
using UnityEngine;

public class RandomDisc : PageAnimationBase
{
    public GameObject[] oldPrices_txt;
    public GameObject[] NewPrices_txt;
    public static int RandomDiscOffer = 0;
    private int[] randomNumss = new int[] { 0, 0, 1, 1, 0, 1, 2, 0, 0, 1, 1 };
    public Renderer DisctRender1;
    public Renderer DisctRender2;

    private void Awake()
    {
        this.Initialzepage();
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        this.Open(true, false);
    }

    private void Start()
    {
        this.DisctRender1.material.mainTexture = gameConfigs.currentSale_LS_Vo.image;
        this.DisctRender2.material.mainTexture = gameConfigs.currentSale_ManyLF_Vo.image;
    }

    public override void backClose()
    {
        this.Close(true);
        TargetBoard.obj.HideDiscount();
    }
}
