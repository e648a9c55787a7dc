/*
 * Moves each spawned obstacle or coin forward along its own axis at the speed its spawner assigns.
 */
using UnityEngine;
using BraroLia;

public class ObstacleItem : MonoBehaviour
{
    public float speed;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }

    public void Interaction (GameObject obj)
    {
    }
}
