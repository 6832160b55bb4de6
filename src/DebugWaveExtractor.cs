/*
 * Gathers the wave lists of the library's stages into one array, assigns it to a separate
 * SpawnWavesMaster, then logs a text listing of the stages' waves and enemy prefab names. Start
 * does the gathering and calls WriteList last, and both read each stage's own SpawnWavesMaster
 * component.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugWaveExtractor : MonoBehaviour {

    public StageLibrary myStageLibrary;

    public SpawnWavesMaster mySpawnWavesMaster;

    List<WaveList> motherList = new List<WaveList>();

    // Use this for initialization
    void Start ()
    {
        motherList = new List<WaveList>();

        // Stages from index 1 up to Length - 3 are gathered, so with 10 stages i runs 1 to 7; null
        // waves are logged and left out, so the list holds no gaps.
        for (int i = 1; i < myStageLibrary.stages.Length - 2; i++)
        {
            for (int j = 0; j < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves.Length; j++)
            {
                if (myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j] != null)
                {
                    motherList.Add(myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j]);
                }
                else
                {
                    Debug.Log("NULL: stages[" + i + "] waves[" + j + "]");
                }
            }
        }

        // motherList holds no nulls by this point, so the array copy matches it entry for entry.
        WaveList[] tmpList = new WaveList[motherList.Count];
        for (int a = 0; a < tmpList.Length; a++)
        {
            if(motherList[a] != null)
                tmpList[a] = motherList[a];
            else
                Debug.Log("Entry null: " + a);
        }

        mySpawnWavesMaster.waves = tmpList;

        WriteList();
    }

    void WriteList()
    {
        string tmp = string.Empty;

        // This listing starts at stage 0, so with 10 stages it covers i = 0 to 7; a null wave gets
        // its header but no enemies, and a null prefab slot becomes a warning line naming mission
        // and wave.
        for (int i = 0; i < myStageLibrary.stages.Length - 2; i++)
        {
            tmp += "\nMISSION___" + i + "\n";
            for (int j = 0; j < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves.Length; j++)
            {
                tmp += "WAVE___" + j + "\n";
                if (myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j] == null)
                {
                    Debug.Log("NULL: stages[" + i + "] waves[" + j + "]");
                    continue;
                }
                for (int k = 0; k < myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j].enemyPrefab.Length; k++)
                {
                    GameObject tmpGo = myStageLibrary.stages[i].gameObject.GetComponent<SpawnWavesMaster>().waves[j].enemyPrefab[k];
                    if(tmpGo != null)
                        tmp += tmpGo.name + "\n";
                    else
                    {
                        Debug.Log("warning: mission " + i);
                        tmp += "WARNING: *NO ENEMY SPECIFIED* " + i + "-" + j + "\n";
                    }
                        
                }
            }
        }

        Debug.Log(tmp);
    }

}
