using UnityEngine;
public class CoinAnim : MonoBehaviour
{

    Pool PoolIns;
    // Use this for initialization
    void Start()
    {
        PoolIns = Pool.GetInstance();
    }

    // Update is called once per frame
    void Update()
    {
        // Returns the effect to the pool once its animation finishes.
        if (this.animation.isPlaying == false)
        {
            gameObject.active = false;
            PoolIns.FreeGameObject(this.gameObject);
        }
    }
}
