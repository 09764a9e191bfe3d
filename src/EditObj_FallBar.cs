/*
 * Drops a plank after the ball has stayed in its trigger for longer than waitTime. At that point
 * the plank narrows its collider, changes layer and gains a light, heavy-gravity Rigidbody2D. Once
 * it falls below minus half the camera height, it destroys itself.
 */
using UnityEngine;

/// <summary>
/// 板を落とす
/// </summary>
public class EditObj_FallBar : OnceEventObject
{
    [SerializeField]
    private Transform target;

    /// <summary>
    /// 待つ時間
    /// </summary>
    [SerializeField]
    private float waitTime = 0.0f;

    [SerializeField]
    bool m_colliderEnable = false;

    /// <summary>
    /// カウント用
    /// </summary>
    float countTime = 0.0f;

    ///
    /// メンバ変数:コライダー
    ///
    [Header("コライダー")]
    [SerializeField] private BoxCollider2D mCollider;


	// Use this for initialization
	void Start ()
    {
        if (target == null)
        {
            target = this.transform;
        }   

	}

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < -SingletonCustom<GlobalCameraManager>.Instance.GetHeight() * 0.5f)
	    {
            Destroy(this.gameObject);
	    }
    }

    /// <summary>
    /// countTime only grows while the ball stays in the trigger and is never reset on exit, so
    /// separate stays add up. For example, with waitTime 0.5, two 0.3 s stays pass it.
    /// </summary>
    void OnTriggerStay2D(Collider2D _col)
    {
        // トリガーされたのがボールかどうか
        if (_col.gameObject.tag != Challenge_Data.TAG_BALL) return;

        // もう作動したかどうか
        if (Occured) return;

        //タイムを足す
        countTime += Time.deltaTime;

        //待つ時間がたったら
        if (countTime > waitTime)
        {
            //落とす
            Falling();
        }

    }

    private void Falling()
    {
        // Narrows the collider by 2 units in x, for example from 40 to 38.
        // CalcManager.mCalcVector2 is shared scratch storage, so it is read and written back at
        // once.
        CalcManager.mCalcVector2 = this.mCollider.size;    //コライダ幅切り詰め
        CalcManager.mCalcVector2.x -= 2.0f;
        this.mCollider.size = CalcManager.mCalcVector2;

        this.gameObject.layer = 22; // 落ちているやつ用のレイヤーに変更（※ここだけ22）
        // The body is only added here, so the plank stays static until it falls.
        this.gameObject.AddComponent<Rigidbody2D>();
        this.rigidbody2D.mass = 0.01f;
        this.rigidbody2D.angularDrag = 0.05f;
        this.rigidbody2D.gravityScale = 98;

        // Occur runs last and marks the once-only event that the Occured guard in OnTriggerStay2D
        // checks.
        Occur();
    }
}
