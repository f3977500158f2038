/*
 * Plays a save-and-load round trip through the folder the saves server serves. The player spends 4
 * gems and uploads the save under their ID. A key with no save, and the player's own key, must
 * then leave the local save alone. A second FromStart instance loads by that ID and ends up
 * showing the loaded gem count.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Needs the saves server of stubs/saves-server.sh (serving /tmp/theater-saves), as .ci/run starts it.</summary>
public class CloudSaveTests : FromStart
{
    const string Served = "/tmp/theater-saves";

    [Fact]
    public void SaveOnOneDeviceLoadOnAnother()
    {
        StartTheater();
        Player.Run("PropertyManager Usinggem 4");
        string id = PlayerPrefs.GetString("ID");
        Player.Run("SettingPop SetActive true");
        Player.Run("SettingPop SaveCafeData");
        WaitFor(() => Part<SettingPop>("SettingPop").tempkey.text == id);
        Assert.True(File.Exists(Path.Combine(Served, "usersave", id + ".es3")));

        Player.Run("set SettingPop tempkeyinput nosuchkey");           // a key with no save keeps the local one
        Player.Run("SettingPop LoadCafeData");
        WaitFor(() => Part<SettingPop>("SettingPop").Loadobject.interactable);
        Assert.Contains("\"gem\":6", File.ReadAllText(Path.Combine(data, "SaveData.es3")));

        Player.Run("set SettingPop tempkeyinput " + id);
        Player.Run("SettingPop LoadCafeData");                     // the player's own key does nothing
        Assert.True(Part<SettingPop>("SettingPop").Loadobject.interactable);

        var other = new LoadingDevice();
        other.Load(id);
        Assert.Contains("UIManager/Jem: 6", Look("UIManager"));
    }

    class LoadingDevice : FromStart
    {
        public void Load(string key)
        {
            StartTheater();
            string me = PlayerPrefs.GetString("ID");
            Player.Run("SettingPop SetActive true");
            Player.Run("set SettingPop tempkeyinput " + key);
            Player.Run("SettingPop LoadCafeData");
            // Loading another key first writes this device's own save to backup under its ID. The
            // wait ends when that file appears, and the local save must then hold the loaded gems.
            WaitFor(() => File.Exists(Path.Combine(Served, "backup", me + ".es3")));
            Assert.Contains("\"gem\":6", File.ReadAllText(Path.Combine(data, "SaveData.es3")));
            Start();
            Player.Wait(15);
        }
    }
}
