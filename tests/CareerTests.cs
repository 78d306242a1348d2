using UnityEngine;
using Xunit;

public class CareerTests : SceneTest
{
    [Fact]
    public void CareerStartOpensTheLevelPickerOnAreaOneWithRoutesUnlockedFromProgress()
    {
        Load("Carrior", () => PlayerPrefs.SetInt("Level2", 2));

        Assert.True(game.levelPanel.activeSelf);
        Assert.True(game.levelAreas[0].activeSelf);
        Assert.False(game.levelAreas[1].activeSelf || game.levelAreas[2].activeSelf);
        Assert.False(game.rccControlPanel.activeSelf || game.TollPanel.activeSelf);
        Assert.True(ui.CarriorModeDamageBar.activeSelf && !ui.FreModeDamageBar.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.True(ui.LevelButtons1[0].interactable && !ui.LevelButtons1[1].interactable);
        Assert.True(ui.LevelButtons2[1].interactable && !ui.LevelButtons2[2].interactable);
        Assert.False(ui.LevelButtons3[0].interactable);
        Assert.False(game.BlockS[0].activeSelf || ui.AreaButton[0].activeSelf || ui.AreaButton[2].activeSelf);
        Assert.True(game.BlockS[1].activeSelf && ui.AreaButton[1].activeSelf && ui.AreaButton[3].activeSelf);
        Assert.True(ui.followCam[0].activeSelf && !ui.cockPitcam[0].activeSelf);
    }
}
