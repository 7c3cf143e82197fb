/*
 * Moves an object back and forth between Point0 and Point1 at 1 unit per second, turning it 180
 * degrees about y to face the way it moves. It stays still while Point0 is Vector3.zero, which
 * marks the points as unset until _0_TwoPointSet supplies them.
 */
using UnityEngine;

public class _Main_bgObj_2_Dock : _Main_BackgroundObject
{
    public Vector3 Point0 = Vector3.zero;
    public Vector3 Point1 = Vector3.zero;
    Vector3 Destination = Vector3.zero;

    private void Update()
    {
        _2_MoveToDestination();
    }

    public void _0_TwoPointSet(Vector3 point0, Vector3 point1)
    {
        // A destination is chosen only while Point1 is still zero; later calls just replace the
        // endpoints, and the current leg continues.
        if (Point1 == Vector3.zero) _1_SetDestination(point0);

        Point0 = point0;
        Point1 = point1;
    }

    void _1_SetDestination(Vector3 Posi)
    {
        Destination = Posi;

        // Faces the direction of travel.
        if (Posi.x < transform.position.x) transform.localRotation = Quaternion.identity;
        else transform.localRotation = Quaternion.Euler(0, 180f, 0);
    }

    void _2_MoveToDestination()
    {
        if (Point0 == Vector3.zero) return;

        const float MoveSpeed = 1f;
        float speed = MoveSpeed * Time.deltaTime;

        Vector3 MoveDirection = Destination - transform.position;

        // Snaps onto Destination when within one frame's step, so the equality test against Point0
        // below holds exactly.
        if (MoveDirection.magnitude > speed) transform.position += MoveDirection.normalized * speed;
        else
        {
            transform.position = Destination;
            if (Destination == Point0) _1_SetDestination(Point1);
            else _1_SetDestination(Point0);
        }
    }
}
