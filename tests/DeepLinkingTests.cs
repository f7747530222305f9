/*
 * Opens the deep-linking promo page by name and plays it through taps and waits. With English on,
 * only the English art and ad show. An unpaid tap raises the parental flag and shuts the page's
 * collider until the message is dismissed, and the scene stays on DeepLinking. An accepted
 * purchase ends in the Lobby and logs Full_Version_Purchased_From_DeepLink once to Mixpanel and
 * with a set combination of "0" to Flurry. A second, fresh page shows that its close button also
 * leads to the Lobby.
 */
using System.Linq;
using Analytics;
using UnityEngine;
using Xunit;

// The deep-linking promo page, opened by name once the game has started (the example's "DeepLinking" start option).
public class DeepLinkingTests : TestGame
{
    [Fact]
    public void ThePageBuysTheFullVersionAndTheCloseButtonOpensTheLobby()
    {
        // Play.Setup takes the saves and the scene name; one second of play then lets the page
        // build before its sprite and ad objects are looked up.
        Play.Setup(saves, "DeepLinking");
        Do("wait 1");
        GameObject page = GameObject.Find("DeepLinkingPromoPage");
        Assert.Equal("DeepLinkingPromo_Eng", page.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(GameObject.Find("Eng_Ad"));
        Assert.False(GameObject.Find("Heb_Ad"));

        // Unpaid: the store fails; once the player dismisses the message the page takes taps again.
        Do("tap DeepLinkingPromoPage");
        Assert.True(GameManager.instance.isParentaling);
        Assert.False(page.GetComponent<Collider2D>().enabled);
        Do("wait 1", "click Dim", "wait 1");
        Assert.False(GameManager.instance.isParentaling);
        Assert.True(page.GetComponent<Collider2D>().enabled);
        Assert.Equal("DeepLinking", Application.loadedLevelName);

        // The store answer is switched to Accept before the second tap, and the same tap, click
        // and wait sequence now leaves the page.
        UnibillStore.NextAnswer = PurchaseAnswer.Accept;
        Do("tap DeepLinkingPromoPage", "wait 1", "click Dim", "wait 1");
        Assert.Equal("Lobby", Application.loadedLevelName);
        Assert.False(GameManager.instance.isParentaling);
        // Single throws unless exactly one Flurry event has this name, so a repeated purchase log
        // would fail here too.
        var flurry = Flurry.Instance.loggedEvents.Single(e => e.Key == "Full_Version_Purchased_From_DeepLink").Value;
        Assert.Equal("0", flurry["Locked Item Set Combination"]);
        Assert.Single(Mixpanel.Instance.sentEvents, e => e.Key == "Full_Version_Purchased_From_DeepLink");

        // The page is set up again because the purchase already left the player in the Lobby; this
        // run checks the close button on its own.
        Play.Setup(saves, "DeepLinking");
        Do("wait 1", "tap DeepLinkingCloseButton", "wait 1");
        Assert.Equal("Lobby", Application.loadedLevelName);
    }
}
