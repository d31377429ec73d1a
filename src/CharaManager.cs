/*
 * Records which site's character carries the aim mark and logs it; SiteManager.YouAreHoge calls
 * the lettered method that matches the aimed site.
 */
using UnityEngine;

public class CharaManager : MonoBehaviour
{
    //ねらわれているキャラのサイト 1..8 = A..H
    public int AimedCharaN;

    public void ShowSiteA_Aimed() { ShowAimedCommon(1); }
    public void ShowSiteB_Aimed() { ShowAimedCommon(2); }
    public void ShowSiteC_Aimed() { ShowAimedCommon(3); }
    public void ShowSiteD_Aimed() { ShowAimedCommon(4); }
    public void ShowSiteE_Aimed() { ShowAimedCommon(5); }
    public void ShowSiteF_Aimed() { ShowAimedCommon(6); }
    public void ShowSiteG_Aimed() { ShowAimedCommon(7); }
    public void ShowSiteH_Aimed() { ShowAimedCommon(8); }

    /// <summary>
    /// n must be 1..8, because it picks its letter at index n-1.
    /// </summary>
    void ShowAimedCommon(int n)
    {
        AimedCharaN = n;
        Debug.Log("キャラ"+"ABCDEFGH"[n-1]+" に ねらいのマーク");
    }
}
