/*
 * Close button for the promo page. It positions itself for two named scenes. On touch release it
 * asks machineScript to close the page. It then disables its own collider and the parent page's
 * collider, so neither takes touches until EnableOwnCollider and the page's EnableCollider are
 * called.
 */
using GAF.Core;
using GAFInternal.Core;
using UnityEngine;

public class FullVerPromoPageCloseButton : TouchedObjects
{
    private Collider2D closeCollider;

    // Use this for initialization
    private void Start()
    {
        closeCollider = gameObject.GetComponent<Collider2D>();

        // In scenes other than these two, the position and scale are left as they are.
        if (Application.loadedLevelName == "Machine_iPhone5")
        {
            transform.localPosition = new Vector3(5.6f, 3.2f, 1f);
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }
        if(Application.loadedLevelName == "Machine_iPhone4")
        {
            transform.localPosition = new Vector3(5.2f, 3.25f, 1f);
            transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    protected override void ContinousTouch(Vector3 newPos)
    {
    }

    public override void StopTouchCall()
    {
        machineScript.CloseFullVersionPromoPage();
        DisableCollider();
    }

    public void DisableOwnCollider()
    {
        closeCollider.enabled = false;
    }

    public void EnableOwnCollider()
    {
        closeCollider.enabled = true;
    }

    /// <summary>
    /// This needs a FullVerPromoPage on this object or one of its parents.
    /// </summary>
    private void DisableCollider()
    {
        closeCollider.enabled = false;
        gameObject.GetComponentInParent<FullVerPromoPage>().DisableCollider();
    }
}
