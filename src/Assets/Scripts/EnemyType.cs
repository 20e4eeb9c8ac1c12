/*
 * Asset of enemy settings, shared by every enemy that uses it. ResetValues restores health, repeat
 * rate and enemy count from the private defaults after they change at run time.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/EnemyType", order = 2)]
public class EnemyType : ScriptableObject
{
    private float _defaultHealth = 1;
    private float _moveSpeed = 3f;

    private float _repeatRate = 8;
    private int _numberOfEnemies = 10;

    public float health = 1;
    public float MoveSpeed { get => _moveSpeed; }
    public float repeatRate = 8;
    public int numberOfEnemies = 10;

    public void ResetValues()
    {
        health = _defaultHealth;
        repeatRate = _repeatRate;
        numberOfEnemies = _numberOfEnemies;
    }

}
