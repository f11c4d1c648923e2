// Stands in for the PRIDALIN cross-promotion popup shown at start.
using System.Collections;
using UnityEngine;

public class DownloadPopUpAtStart_New : MonoBehaviour
{
    public string MarketURL;

    public void OpenGameInMarket()
    {
        Application.OpenURL(MarketURL);
    }

    public void AnimateUpAndDestroy()
    {
        StartCoroutine(MoveUpAndDestroy());
    }

    IEnumerator MoveUpAndDestroy()
    {
        for (float t = 0; t < 0.5f; t += Time.deltaTime)
        {
            transform.position += Vector3.up * 20f * Time.deltaTime;
            yield return null;
        }
        Destroy(gameObject);
    }
}
