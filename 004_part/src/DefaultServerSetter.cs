/*
 * Restores the last chosen debug server from PlayerPrefs at start-up. It checks the toggle whose
 * server config has the saved name and makes that config the current server on ChannelManager,
 * unchecking all others. Afterwards, whichever toggle the user turns on is saved and applied.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DefaultServerSetter : MonoBehaviour
{
    public List<Toggle> myToggles;
	
    void Start()
    {
        var lastName = PlayerPrefs.GetString("last_debug_server_name", "测试");
        foreach (var toggle in myToggles)
        {
            if (toggle.GetComponent<ServerConfigObj>().myServerConfig.name == lastName)
            {
                ChannelManager.Instance.myCurrentServer = toggle.GetComponent<ServerConfigObj>().myServerConfig;
                toggle.isOn = true;
            }
            else
            {
                toggle.isOn = false;
            }

            // Listeners are added after isOn is set above, so the start-up state changes do not
            // re-save the name.
            toggle.onValueChanged.AddListener(value => { OnToggleValueChanged(toggle); });
        }
    }

    private void OnToggleValueChanged(Toggle toggle)
    {
        if (toggle.isOn)
        {
            PlayerPrefs.SetString("last_debug_server_name",
                toggle.GetComponent<ServerConfigObj>().myServerConfig.name);
            ChannelManager.Instance.myCurrentServer = toggle.GetComponent<ServerConfigObj>().myServerConfig;
        }
    }
}
