/*
 * Gives a new enemy one boosted resistance. At Start it copies the shared element weights and
 * picks an element with a chance proportional to its weight. It then adds the player's total
 * elemental damage to that resistance and sets the matching color flag on the animator.
 */
using UnityEngine;

public class RandomEnemyModifier : MonoBehaviour
{
    private Enemy _enemy;
    [SerializeField] private float _statsCount;

    private float _fireWeight = 1f;
    private float _natureWeight = 1f;
    private float _waterWeight = 1f;

    private float _totalWeight;

    void Start()
    {
        _enemy = GetComponent<Enemy>();

        _fireWeight  = EnemyModifyWeight.fireWeight;
        _natureWeight = EnemyModifyWeight.natureWeight;
        _waterWeight = EnemyModifyWeight.waterWeight;

        _statsCount = _enemy.playerStats.fireDamage.Value + _enemy.playerStats.natureDamage.Value + _enemy.playerStats.waterDamage.Value;
        _totalWeight = _fireWeight + _natureWeight + _waterWeight;
        GetWeightedRandomElement();
    }

    void GetWeightedRandomElement()
    {
        // Example: weights 1.02, 1 and 1 make a total of 3.02. A roll of 1.5 passes the fire bound
        // of 1.02 and lands under 2.02, so nature is chosen.
        float randomValue = Random.Range(0f, _totalWeight);
        if (randomValue < _fireWeight)
        {
            _enemy.FireResist += _statsCount;
            _enemy.animator.SetBool("red",true);

        }
        else if (randomValue < _fireWeight + _natureWeight)
        {
            _enemy.NatureResist += _statsCount;
            _enemy.animator.SetBool("green", true);
        }
        
        else if(randomValue < _fireWeight + _natureWeight + _waterWeight)
        {
            _enemy.WaterResist += _statsCount;
            _enemy.animator.SetBool("blue", true);
        }

    }
}
