/*
 * Declares a weapon that attacks toward a touch position, can demonstrate itself and reports an
 * integer ID.
 */
using UnityEngine;

public interface IWeapon
{
    void Attack(Vector2 touchPosition);
    void Demonstrate();
    int GetID();
}
