using UnityEngine;

/// <summary>
/// Close button for the full-version ad; it hands the creature back to the machine.
/// </summary>
public class FullVersionXButton : Buttons
{
    // Use this for initialization
    private void Start()
    {
        // Any scene other than "Machine" gets a fixed position and a 1.2 scale.
        if (Application.loadedLevelName != "Machine")
        {
            transform.localPosition = new Vector3(1.44f, 2.48f, 1f);
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    protected override void buttonPushed()
    {
        machineScript.ReturnTheCreatureFromFullVerAd();
    }
}
