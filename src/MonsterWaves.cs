/*
 * Holds one monster wave row: timing, monster and the named positions used for spawning and
 * attacking. Setting SpawnPosition or AttackPosition splits a comma-separated list of names, and
 * the names are resolved through GamingManager.Instance.AllPositions. Spawn points are resolved on
 * first read and then cached. Attack points are resolved as soon as AttackPosition is assigned, so
 * a GamingManager must already exist at that moment.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class MonsterWaves
{
    /// <summary>
    /// 波次所处的层数
    /// </summary>
    public int Grade { get; set; }

    /// <summary>
    /// 章节
    /// </summary>
    public int ChapterID { get; set; }

    /// <summary>
    /// 关
    /// </summary>
    public int LevelID { get; set; }

    /// <summary>
    /// 支线
    /// </summary>
    public int BranchID { get; set; }

    /// <summary>
    /// 波次
    /// </summary>
    public int WaveID { get; set; }

    /// <summary>
    /// 怪物生产总时长
    /// </summary>
    public float WaveDuration { get; set; }

    public float FinishTime { get; set; }

    /// <summary>
    /// 怪物ID
    /// </summary>
    public int MonsterID { get; set; }

    /// <summary>
    /// 子ID 
    /// </summary>
    public int SubID { get; set; }

    /// <summary>
    /// 子ID间隔
    /// </summary>
    public float SubInterval { get; set; }

    private string spawnPosition;

    /// <summary>
    /// this monster spawn position
    /// </summary>
    public string SpawnPosition
    {
        get
        {
            return spawnPosition;
        }
        set
        {
            spawnPosition = value;
            // "A,B" splits into two names. An empty string gives a single empty name, which
            // SpawnPositionVector maps to Vector3.zero.
            spawnPositionNames = spawnPosition.Split(',');
        }
    }

    private string[] spawnPositionNames;
    public string[] SpawnPositionNames
    {
        get
        {
            return spawnPositionNames;
        }
    }

    private Vector3[] spawnPositionVectors;
    public Vector3[] SpawnPositionVector
    {
        get
        {
            // The cache is built only while it is empty. A new SpawnPosition assigned after the
            // first read leaves the earlier vectors in place.
            if (spawnPositionVectors == null || spawnPositionVectors.Length <= 0)
            {
                spawnPositionVectors = new Vector3[SpawnPositionNames.Length];
                for (int i = 0; i < spawnPositionVectors.Length; ++i)
                {
                    //如果怪物刷新点为空，重置为零点。
                    if (string.IsNullOrEmpty(spawnPositionNames[i]))
                        spawnPositionVectors[i] = Vector3.zero;
                    else
                        spawnPositionVectors[i] = GamingManager.Instance.AllPositions[spawnPositionNames[i]].position;
                }
            }            

            return spawnPositionVectors;
        }
    }


    
    private string attackPosition;
    /// <summary>
    /// this monster attack position
    /// </summary>
    public string AttackPosition
    {
        get
        {
            return attackPosition;
        }
        set 
        {
            attackPosition = value;

            if (!string.IsNullOrEmpty(attackPosition))
            {
                // AddRange appends to the existing lists, so assigning a second value adds
                // positions rather than replacing them. A null or empty value leaves both lists as
                // they were.
                attackPositionNameList.AddRange(attackPosition.Split(','));

                for (int i = 0; i < attackPositionNameList.Count; ++i)
                {
                    // Unlike the spawn points, an empty name here is not mapped to zero; it goes
                    // straight to the AllPositions lookup.
                    attackPositionList.Add(GamingManager.Instance.AllPositions[attackPositionNameList[i]].position);
                }
            }            
        }
    }


    private List<Vector3> attackPositionList = new List<Vector3>();
    private List<string> attackPositionNameList = new List<string>();
    public string[] AttackPositionNames
    {
        get
        {
            // ToArray returns a copy, so changing the returned array does not alter the wave.
            return attackPositionNameList.ToArray();
        }
    }

    public Vector3[] AttackPositions
    {
        get
        {
            return attackPositionList.ToArray();
        }
    }

    /// <summary>
    /// the monster action when it is waiting in position for attack
    /// </summary>
    public int PresetAnimation { get; set; }
}
