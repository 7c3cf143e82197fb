/*
 * Flies a background object leftward at xSpeed while its vertical speed eases toward a random
 * target, and picks a new target when it gets close. The object destroys itself after 30 units of
 * leftward travel.
 */
using UnityEngine;

public class _Main_bgObj_0_Bird : _Main_BackgroundObject
{
    public float xSpeed = -6f;
    public float ySpeed_Range_Max = 2f;
    public float ySpeed_Range_Min = -1f;
    public float Height_Max = 8f;
    public float Height_Min = 5f;

    float ySpeed_Destination;
    float ySpeed;
    float xMoveDistance;

    private void Start()
    {
        _1_Set_ySpeed();
    }

    private void Update()
    {
        _2_Control_ySpeed();
        _3_Move();
    }

    void _1_Set_ySpeed()
    {
        float y = transform.position.y;
        float min = ySpeed_Range_Min;
        float max = ySpeed_Range_Max;
        // Below Height_Min the target is forced upward and above Height_Max downward; with the
        // defaults, a low bird gets 1 to 2 and a high bird -1 to -0.5.
        if (y < Height_Min) min = ySpeed_Range_Max / 2;
        else if (y > Height_Max) max = ySpeed_Range_Min / 2;

        ySpeed_Destination = Random.Range(min, max);
        ySpeed = 0;
    }

    void _2_Control_ySpeed()
    {
        // Each frame closes a dt fraction of the gap, so the approach is exponential and the 0.1
        // threshold is what triggers a new target.
        ySpeed += (ySpeed_Destination - ySpeed) * Time.deltaTime;
        if (Mathf.Abs(ySpeed_Destination - ySpeed) < 0.1f) _1_Set_ySpeed();
    }

    void _3_Move()
    {
        transform.position += new Vector3(xSpeed, ySpeed, 0) * Time.deltaTime;
        xMoveDistance += xSpeed * Time.deltaTime;
        if (xMoveDistance < -30f) Destroy(gameObject);
    }
}
