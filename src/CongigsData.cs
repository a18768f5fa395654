/*
 * Loads the JSON resource at ResPath.tuoluobasePath on Start, deserializes it with Newtonsoft.Json
 * into DataJsonRoot and logs every TuoLuoBase entry.
 */
using UnityEngine;
using static JsonConfigs;
using Newtonsoft.Json;

public class CongigsData : MonoBehaviour
{

    void Start()
    {
        var _txt = Resources.Load(ResPath.tuoluobasePath).ToString();
        Debug.Log("tuoluobase===" + _txt);
        var jsondata = JsonConvert.DeserializeObject<DataJsonRoot>(_txt);
        foreach (var item in jsondata.TuoLuoBase)
        {
            Debug.Log(item.ID+"   +    "+item);
        }
    }
}
