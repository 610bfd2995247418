/*
 * Each test builds a minimal NGUI hierarchy of a UIRoot, a camera carrying UICamera, and the
 * UIManager beneath it. The engine loop is reset before the build and again on dispose. The test
 * then checks three things: a tapped target opens the detail popup, closing a window hands its
 * message to the opener's callback, and the window below returns to the front.
 */
using UnityEngine;
using Xunit;

// The window framework as the game uses it: UIManager loads a window from its view, NGUI delivers the clicks.
[Collection("Engine")]
public class UIManagerTests : System.IDisposable
{
    readonly UIManager manager;

    public UIManagerTests()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        GameObject ui = new GameObject("UIManager");
        // The UIManager is placed under the UICamera's camera, so the windows it opens sit in that
        // hierarchy.
        ui.transform.parent = camera.transform;
        manager = ui.AddComponent<UIManager>();
        EngineLoop.Step();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    [Fact]
    public void TappedTargetOpensDetailAndClosingWithMessageReachesOpenerAndBringsBackWindowBelow()
    {
        UIWin explain = manager.OpenWindow(WinID.UIExplain, null, "below");
        GameObject target = new GameObject("HeroIcon");
        UIDetail.AddListener(target, () => new[] { "Guan Yu", "A general of Shu" });

        // This stands in for an NGUI tap on the icon; the listener's lambda supplies the popup's
        // name and detail text.
        UICamera.Notify(target, "OnClick", null);

        UIWin detail = UIManager.GetUI(WinID.UIDetail);
        Assert.True(detail.IsOpen());
        Assert.Equal("Guan Yu", detail.transform.Find("Show/Name").GetComponent<UILabel>().text);
        Assert.Equal("A general of Shu", detail.transform.Find("Show/Detail").GetComponent<UILabel>().text);

        object received = null;
        // The callback given to OpenWindow is what receives the value passed to CloseWindow.
        manager.OpenWindow(WinID.UIEquipResult, m => received = m);
        manager.CloseWindow(UIManager.GetUI(WinID.UIEquipResult), "picked");
        Assert.Equal("picked", received);

        // the detail popup is on top again, back to the front rather than opened
        Assert.True(detail.IsOpen());
        // FromOpen being false shows the popup was brought back to the front rather than opened
        // again.
        Assert.False(detail.FromOpen);
        UICamera.Notify(detail.gameObject, "OnClick", null);
        Assert.False(manager.IsOpen(WinID.UIDetail));
        Assert.True(explain.IsOpen());
    }
}
