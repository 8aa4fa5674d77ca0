/*
 * Shows a toast's text through OnShow, then advances the engine clock past two seconds to check
 * that the toast hides itself.
 */
using UnityEngine;
using Xunit;

public class ToastTests
{
    [Fact]
    public void OnShowShowsTheTextThenHidesAfterTwoSeconds()
    {
        Engine.Reset();
        GameObject go = Object.Instantiate(Engine.Prefab(typeof(Toast)));
        go.SetActive(false);
        Toast toast = go.GetComponent<Toast>();

        toast.OnShow("Xin chào");
        Assert.True(go.activeSelf);
        Assert.Equal("Xin chào", toast.textContain.text);

        Engine.RunSeconds(2.1f);
        Assert.False(go.activeSelf);
    }
}
