/*
 * Spawns waves on a fixed interval while IsGenerateObstacle is set, alternating between a single
 * coin and a row of obstacles across three lanes. Tuning values are loaded from LANRIDORVariables
 * at start. The shared currentSpeed is stamped onto every spawned item and rises by acceleration
 * after each coin wave, so the run speeds up every second wave.
 */
using System;
using BraroLia.Localization;
using BraroLia;
using UnityEngine;
using Random = UnityEngine.Random;

public class ObstacleManager : MonoBehaviour
{
    [Serializable]
    public class EnemySpeed
    {
        public float startSpeed;
        public float acceleration;
        public float chanceShow;
    }
    
    
    [SerializeField] private Transform[] generatePoint;
    [SerializeField] private ObstacleItem money;
    [SerializeField] private ObstacleItem[] obstaclesItemsRock;
    [SerializeField] private ObstacleItem[] obstaclesItems;
    
    
    
    public float startSpeed;
    public float currentSpeed;
    public float acceleration;
    public float chanceShow;

    public bool IsGenerateObstacle;
    private float timerForgenerate;
    public float timerRage;

    [SerializeField] private bool stepToGenerateMoney;

    void Start ()
    {
        timerForgenerate = timerRage;
        startSpeed = LANRIDORVariables.Instance.GetVariable("start_speed");
        acceleration = LANRIDORVariables.Instance.GetVariable("acceleration");
        chanceShow = LANRIDORVariables.Instance.GetVariable("chanceShow");
        currentSpeed = startSpeed;
    }

    void Update ()
    {
        if (IsGenerateObstacle)
        {
            if (timerForgenerate > 0)
            {
                timerForgenerate -= Time.deltaTime;
            }
            else
            {
                GenerateObstacle();
                timerForgenerate = timerRage;
            }
        }
    }

    void GenerateFromArray (ObstacleItem [] items, int i)
    {
        // Picks a random prefab from the array and places it at the spawn point, shifted up to 1.5
        // units either way along the point's right axis; items already moving keep the speed they
        // were given.
        var obs = Instantiate(items[Random.Range(0, items.Length)], generatePoint[i].position + Random.Range(-1.5f, 1.5f)*generatePoint[i].right, generatePoint[i].transform.rotation);
        obs.speed = currentSpeed;
    }

    void GenerateObstacle ()
    {
        // This lane gets the coin on a coin wave and is kept free of obstacles on an obstacle
        // wave. The loop below reads indices 0 to 2, so generatePoint needs at least three
        // entries.
        var currentSpot = Random.Range(0, generatePoint.Length);

        if (stepToGenerateMoney)
        {
            var money =  Instantiate(this.money, generatePoint[currentSpot].position, generatePoint[currentSpot].transform.rotation);
            money.speed = currentSpeed;
            currentSpeed += acceleration;
        }			
        else
        for (var i = 0; i < 3; i++)
        {
            // Each other lane is filled independently; with chanceShow 0.6, each is occupied 60%
            // of the time, and both together 36%.
            if (i != currentSpot && Random.Range(0f, 1f) < chanceShow)
            {
                // Outer lanes draw from the rock set or the regular set with even odds, while the
                // middle lane only uses the regular set.
                if (i == 0 || i == 2)
                {
                    if (Random.Range(0f, 1f) > 0.5f)
                    GenerateFromArray(obstaclesItemsRock, i);
                    else GenerateFromArray(obstaclesItems, i);
                }
                else
                {
                    GenerateFromArray(obstaclesItems, i);
                }
				
            }
        }
        stepToGenerateMoney = !stepToGenerateMoney;
    }
}
