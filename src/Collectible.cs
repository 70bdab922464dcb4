/*
 * A coin, purse or ingredient on the track, collected when the runner touches it and counted in
 * StatisticsTracker (CharacterInventory keeps the run's collection when it ends). A purse holds
 * CharacterStats.GetRandomNumberOfCoins; an ingredient comes double by the master chance. The
 * magnet's sphere pulls it to the runner.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    public ItemType type;
    public IngredientType ingredientType;
    public int value = 1;
    public string collectSound = "Coin";
    public string collectParticle = "Collect";
    public float pullSpeed = 30f;

    private bool pulled;

    void Update()
    {
        if (pulled)
        {
            transform.position = Vector3.MoveTowards(transform.position, CharacterController.instance.transform.position, pullSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Magnet>() != null)
        {
            pulled = true;
        }
        else if (other.GetComponent<CharacterController>() != null)
        {
            Collect();
        }
    }

    void Collect()
    {
        if (type == ItemType.Ingredient)
        {
            int count = Random.value < CharacterStats.instance.GetMasterChanceForIngredient() ? 2 : 1;
            StatisticsTracker.instance.collectedIngredientsByType[(int)ingredientType] += count;
            StatisticsTracker.instance.collectedIngredientsValue += value * count;
        }
        else
        {
            StatisticsTracker.instance.coinsCollected += type == ItemType.Purse ? CharacterStats.instance.GetRandomNumberOfCoins() : value;
        }
        SoundManager.instance.Play(collectSound);
        ParticleEffects.instance.Play(collectParticle, transform.position);
        Destroy(gameObject);
    }
}
