/*
 * Handles one coin. Each frame it tests for overlap with Player.PlayerPosition using per-axis
 * interval checks. On a hit it parks the coin far below the level, marks it Eating and records
 * itself on Player's static fields. While Player.CiTieAction is on, a coin that comes within
 * Player.CiTieDis is latched and pulled toward the player's transform every frame. Reset prepares
 * a reused coin and picks its material from the multiplier. A trigger contact with a PLAYER-tagged
 * collider also parks the coin.
 */
using UnityEngine;
public class Coin : MonoBehaviour 
{
    /// <summary>
    /// Sizes used by the overlap test: the coin is treated as radius 0.2 and the player as a box
    /// with these half extents.
    /// </summary>
    public static float CoinRadius  = 0.2f;
    public static float NormalPlayerYHalf = 1;
    public static float NormalPlayerXHalf = 0.5f;
    public static float NormalPlayerZHalf = 0.5f;
    public GameObject Model;


    public int CoinCount { get { return multiple; } }
    public CoinState State;    
    public GameObject GameObjectGoldAnim;
    Vector3 StartPosition;
    Vector3 StartAngle;
    Vector3 CurrentAngle;

    Rigidbody Body;

    GameObject CurrentGoldAnim = null;

    Pool PoolIns;

    private bool attactByCiTie = false;

    SystemControl SystemControlIns = null;
    void Start()
    {
        State = CoinState.Normal;
        StartPosition = transform.localPosition;
        StartAngle  = transform.localEulerAngles;
        CurrentAngle = transform.localEulerAngles;
        Body = GetComponent<Rigidbody>();

        PoolIns = Pool.GetInstance();
        
    }

    /// <summary>
    /// One-axis interval test. It is true when the gap is at most the sum of the half sizes.
    /// Example: a = 0, linea = 0.6, radius 0.2, half width 0.5 gives 0.6 ≤ 0.7, so true.
    /// </summary>
    bool CheckPointWithPerpendicularLine(float a, float aRadius, float linea, float lineHalfWidth)
    {
        if (Mathf.Abs(linea - a) > (aRadius + lineHalfWidth))
            return false;
        return true;
    }

    /// <summary>
    /// True only when both axes of the plane overlap (count reaches 2).
    /// </summary>
    bool CheckPointWithPlane(float a, float b, float linea, float lineb, float lineoffseta, float lineoffsetb)
    {
        int count = 0;
        if (CheckPointWithPerpendicularLine(a, CoinRadius, linea, lineoffseta))
        {
            count++;
        }

        
        if (CheckPointWithPerpendicularLine(b, CoinRadius, lineb, lineoffsetb))
        {
            count++;
        }

        if(count <= 1)
            return false;
        return true;
    }

    /// <summary>
    /// Needs at least two of the xy, yz and zx plane tests to pass. Any two of these pairs cover
    /// all three axes, so the result matches requiring overlap on x, y and z.
    /// </summary>
    bool CheckCoinWithPlayer(Vector3 coinPos, Vector3 plyPos)
    {
        int count = 0;
        if (CheckPointWithPlane(coinPos.x, coinPos.y, plyPos.x, plyPos.y, NormalPlayerXHalf, NormalPlayerYHalf))
        {
            count++;
        }

        if (CheckPointWithPlane(coinPos.y, coinPos.z, plyPos.y, plyPos.z, NormalPlayerYHalf, NormalPlayerZHalf))
        {
            count++;
        }

        if (CheckPointWithPlane(coinPos.z, coinPos.x, plyPos.z, plyPos.x, NormalPlayerZHalf, NormalPlayerXHalf))
        {
            count++;
        }
        if (count <= 1)
            return false;
        return true; 
    }

    void Update()
    {
        //精确拣币

        if (transform.position.y < -100.0f)
            return;

        // This cheap z check, within 0.7, runs before the full three-plane test.
        if (Mathf.Abs(Player.PlayerPosition.z - transform.position.z) < NormalPlayerZHalf + CoinRadius)
        {
            if (CheckCoinWithPlayer(transform.position, Player.PlayerPosition))
            {
                // Moving the coin to y = -1000 puts it below the -100 cut-off at the top of
                // Update. Later frames then skip every check until Reset or a new position.
                Vector3 pos = transform.position;
                pos.y = -1000;
                transform.position = pos;
                State = CoinState.Eating;

                attactByCiTie = false;
                Player.PlayerHitCoin = true;
                Player.CoinPlayerHit = this;
            }
        }

        // Once the gold animation stops, it is deactivated and handed back to the pool.
        if (CurrentGoldAnim != null && !CurrentGoldAnim.animation.isPlaying)
        {
            CurrentGoldAnim.active = false;
            PoolIns.FreeGameObject(CurrentGoldAnim);
            CurrentGoldAnim = null;
        }

        // The attraction latch stays set until the coin is picked up or Reset. After that, leaving
        // CiTieDis no longer releases it.
        if (Player.CiTieAction && !attactByCiTie)
        {
            // SystemControl.Instance is fetched lazily and cached for the distance check and the
            // pull.
            if (SystemControlIns == null)
            {
                SystemControlIns = SystemControl.Instance;
            }

            float dis = Vector3.Distance(SystemControlIns.Trans_Player.transform.position, transform.position);
            if ( dis < Player.CiTieDis)
            {
                attactByCiTie = true;
            }
        }

        if (attactByCiTie)
        {
            // The pull moves up to 2 units each frame, with no Time.deltaTime scaling, so its
            // speed depends on frame rate.
            Vector3 newpos= Vector3.MoveTowards(transform.position, SystemControlIns.Trans_Player.transform.position, 2);
            transform.position = newpos;
        }
    }

    /// <summary>
    /// Prepares a reused coin. A multiplier of 1, 3 or 5 picks the yellow, red or blue material;
    /// any other value keeps the current material but is still stored. Without a SystemControl it
    /// returns early, before the multiplier is stored.
    /// </summary>
    public void Reset(int mul)
    {
        attactByCiTie = false;
        State = CoinState.Normal;
        if (gameObject.active == false)
        {
            gameObject.active = true;
        }

        if (SystemControlIns == null)
            SystemControlIns = SystemControl.Instance;

        if (SystemControlIns == null)
            return;

        if (mul == 1)
        {
            Model.renderer.material = SystemControlIns.CoinMaterial_Yellow;
        }
        else if (mul == 3)
        {
            Model.renderer.material = SystemControlIns.CoinMaterial_Red;
        }
        else if (mul == 5)
        {
            Model.renderer.material = SystemControlIns.CoinMaterial_Blue;
        }
        multiple = mul;
    }

    /// <summary>
    /// The multiplier reported by CoinCount. It defaults to 1 until Reset stores another value.
    /// </summary>
    private int multiple = 1;

    /// <summary>
    /// Parks the coin like the overlap path does, but does not set Player.PlayerHitCoin or
    /// CoinPlayerHit.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "PLAYER")
        {
            Vector3 pos = transform.position;
            pos.y = -1000;
            transform.position = pos;
            State = CoinState.Eating;
            attactByCiTie = false;

        }
    }

    /// <summary>
    /// Only y changes; x and z come from the angles captured in Start.
    /// </summary>
    public void SetAngle(float angle)
    {
        CurrentAngle.y = angle;
        transform.eulerAngles = CurrentAngle;
    }
}
