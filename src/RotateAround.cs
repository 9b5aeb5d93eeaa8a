/*
 * Places this object 12 units along negative x and 3 units above the object tagged "center". It
 * then orbits that point around its own up axis at Speed degrees per second while facing it.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour 
{
    Transform centerPos;
    public float Speed=20;
    // Use this for initialization
    void Start()
    {
        centerPos = (Transform)GameObject.FindGameObjectWithTag("center").GetComponent("Transform");
        transform.position = new Vector3(centerPos.position.x - 12, centerPos.position.y + 3, centerPos.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(centerPos.position, transform.up, Speed * Time.deltaTime);
        transform.LookAt(centerPos);
    }
}
