using UnityEngine;
using System.Globalization;

/// <summary>
/// Sits on "Global": loads the text asset "params" into GlobalParams.mode, shottime and combos, and
/// keeps its object across scene loads so the values reach Main.
/// </summary>
public class LoadParams : MonoBehaviour {
    public float shottime;
    // Combo multipliers for the five tiers that Player shows.
    public int[] combos;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        TextAsset asset = (TextAsset)Resources.Load("params");
        foreach (string line in asset.text.Split('\n'))
        {
            string[] pair = line.Trim().Split('=');
            switch (pair[0])
            {
                case "mode":
                    GlobalParams.mode = int.Parse(pair[1]);
                    break;
                case "shottime":
                    shottime = float.Parse(pair[1], CultureInfo.InvariantCulture);
                    break;
                case "combos":
                    combos = System.Array.ConvertAll(pair[1].Split(','), int.Parse);
                    break;
            }
        }
    }
}
