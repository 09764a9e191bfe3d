/*
 * Moves a platform back and forth along a path of transforms and carries the ball with it. Start
 * stretches the second waypoint to fit the object's grid size and builds a MovePath. Each Update
 * lerps the target from the current waypoint to the next one and asks MovingPath.Next for a new
 * waypoint on arrival. The collision callbacks shift the ball by the platform's movement in this
 * frame, at most once per frame.
 */
using UnityEngine;

/// <summary>
/// 動かすオブジェクト
/// </summary>
public class EditObj_MoveObj : PingPongEventObject
{
    [SerializeField]
    private float aroundTime = 2;
    /// 
    /// 移動先
    /// 
    [Header("パス")]
    [SerializeField]
    private Transform[] PATH;

    [SerializeField]
    private Transform target;
    /// 
    /// メンバ変数:パス
    /// 
    [SerializeField]
    private Transform PathList;
    private MovePath MovingPath;

    /// 
    /// メンバ変数:移動先の配列
    /// 
    private Transform nextPosition;
    private Transform nowPosition;

    Vector3 prevPosition;

    [SerializeField]
    bool SleepOnAwake;

    /// <summary>
    /// カウント用
    /// </summary>
    private float countTime = 0;

    /// 
    /// メンバ変数:オブジェクトデータ
    /// 
    [Header("オブジェクトデータ")]
    [SerializeField]
    private StageEdit_Obj mObjData;

    private Vector3 defaultScale;

    private Vector3 deltaPosition
    {
        get { return target.position - prevPosition; }
    }

    //1区間の移動にかかる時間
    private float SectionTime
    {
        get
        {
            // Seconds per section: aroundTime is split over the path's sections, then halved. For
            // example, aroundTime 2 with 2 points gives 2 / 1 / 2 = 1 s.
            return aroundTime / (MovingPath.Path.Length - 1) / 2;
        }
    }

    private Vector3 m_PrevPosition;
    private bool frameFirst = false;

    void Start()
    {
        // PATH needs at least two points. An object of 3x1 cells shifts PATH[1] by 2 grid widths
        // in x and 0 in y, so the end point follows the object's size.
        PATH[1].transform.AddLocalPosition(StageEdit_Stage.GRID_SIZE.x * (mObjData.GetSize(true).x - 1), StageEdit_Stage.GRID_SIZE.y * (mObjData.GetSize(true).y - 1), 0);
        MovingPath = new MovePath(PATH, Direction.Foward);

        nowPosition = nextPosition = PATH[0];

        target.position =prevPosition= nextPosition.position;
        Debug.Log("name = " + name + "   path=" + MovingPath.Path.Length + "    sectionTime = " + SectionTime);
    }

    // Update is called once per frame
    void Update()
    {
        frameFirst = false;
        Move();
    }

    void Move()
    {
        // This is recorded before the stop checks, so while stopped or sleeping the frame's
        // movement delta is zero.
        prevPosition = target.position;

        //isStop
        if (isStop) return;

        // フラグが立って入れば何もしない
        if (SleepOnAwake) return;

        countTime += Time.deltaTime;

        float t = countTime / SectionTime;

        // Vector3.Lerp clamps t to 1, so running past SectionTime parks the target on the next
        // point.
        target.position = Vector3.Lerp(nowPosition.position, nextPosition.position, t);

        //移動しきった直後に次の方向取得
        if (Vector3.Distance(target.position, nextPosition.position) <= 2.5f)
        {
            // Arrival counts within 2.5 units of the next point. The timer restarts and the
            // reached point becomes the start of the next section.
            countTime = 0;

            nowPosition = nextPosition;

            nextPosition = MovingPath.Next();
        }
    }

    void CorreVel(Transform _col)
    {
        // Update clears frameFirst, so only the first collision callback in a frame moves the
        // ball, even when Enter, Stay and Exit all fire.
        if (frameFirst) return;

        // Adds the platform's displacement since the start of Move, so a ball touching it travels
        // with it.
        _col.transform.position += target.position - prevPosition;

        frameFirst = true;
    }

    /// <summary>
    /// A ball touch is what releases a platform that was set to sleep on awake.
    /// </summary>
    void OnCollisionEnter2D(Collision2D _col)
    {
        // ボールじゃなかったら何もしない
        if (_col.transform.tag != Challenge_Data.TAG_BALL) return;


        //動き出すまで待っていたのなら
        if (SleepOnAwake)
        {
            //立っていたフラグを下す
            SleepOnAwake = false;
        }

        CorreVel(_col.transform);        
    }
    void OnCollisionStay2D(Collision2D _col)
    {
        // ボールじゃなかったら何もしない
        if (_col.transform.tag != Challenge_Data.TAG_BALL) return;

        CorreVel(_col.transform);
    }

    void OnCollisionExit2D(Collision2D _col)
    {
        // ボールじゃなかったら何もしない
        if (_col.transform.tag != Challenge_Data.TAG_BALL) return;

        CorreVel(_col.transform);
    }



}
