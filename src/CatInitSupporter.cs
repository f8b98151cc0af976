/*
 * Holds scene references to a cat's hit, super-cat, water, heart-ball, welding and food effects so
 * other components can reach them in one place. It has no behaviour of its own.
 */
using UnityEngine;

public class CatInitSupporter : MonoBehaviour
{
    public GameObject hitEffect;
    public GameObject superCatEffect1;
    public GameObject superCatEffect2;
    public GameObject superCatEffect3;
    public Animator superCatEffect3Ani;
    public SpriteRenderer superCatEffect3SR;
    public GameObject inWaterBreedEffect;
    public Transform EffectSet;
    public ParticleSystem HeartBallEffect;

    public ParticleSystem weldingSparkLeft;
    public ParticleSystem weldingSparkRight;
    public ParticleSystem catFoodPop;
}
