// Stand-in for the Fancy.Mob ad SDK's server-config check and its response.
using System;
using System.Collections;
using UnityEngine;

namespace Fancy.Mob.Internal.Ads
{
    public static class AdsServerConfig
    {
        public static IEnumerator CheckServerConfig(Action<ConfigResponse> callback)
        {
            Debug.Log("Ads: check server config");
            callback?.Invoke(new ConfigResponse());
            yield break;
        }
    }

    public class ConfigResponse
    {
        public bool adsEnabled = true;
    }
}
