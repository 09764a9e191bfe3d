/*
 * Extends and retracts a piston by ping-ponging this transform's x scale up from 0.3, with the
 * range set by the object's cell height. Movement starts after an initial delay. Every frame, the
 * attached target is moved onto the bar anchor. A once-only piston stops and retracts after one
 * m_AroundTime, and Play restarts it.
 */
using UnityEngine;

/// <summary>
/// ピストンブロック
/// </summary>
public class EditObj_PistonBlock : MonoBehaviour
{
    private const float Tolerance = 5;

    [SerializeField]
    private float targetSize;

    [SerializeField]
    private float m_AroundTime;
    /// <summary>
    /// 遅らせ時間
    /// </summary>
    [SerializeField]
    private float m_Delay;

    private float sumTime = 0.0f;

    [SerializeField]
    private bool move = true;

    [SerializeField]
    private bool m_Once = false;

    [SerializeField]
    private Transform m_pistonBarPos;

    [SerializeField]
    private GameObject m_Target;
    
    [SerializeField]
	[Header("オブジェクトデータ")]
	private StageEdit_Obj mObjData;

    // Use this for initialization
    void Start()
    {
        this.transform.SetLocalScaleY(1);
        this.transform.SetLocalScaleX(0.3f);

        if (m_Target != null && m_pistonBarPos != null)
        {
            m_Target.transform.position = m_pistonBarPos.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (move && m_Delay <= 0f)
        {
            sumTime += Time.deltaTime;
            // For example, height 3 and m_AroundTime 2 give a rate of 3 / 2 * 2 = 3 per second
            // over a range of 2. The scale goes from 0.3 to 2.3 by 0.67 s and back by 1.33 s.
            this.transform.SetLocalScaleX(0.3f + Mathf.PingPong(sumTime * mObjData.GetSize(true).y / m_AroundTime * 2.0f, mObjData.GetSize(true).y - 1));
            if (m_Once && sumTime > m_AroundTime)
            {
                move = false;
                this.transform.SetLocalScaleX(0.3f);

            }
        }
        // The delay keeps counting down below zero, so it is a one-time wait, and Play does not
        // restore it.
        m_Delay -= Time.deltaTime;

        if (m_Target != null && m_pistonBarPos != null)
        {
            m_Target.transform.position = m_pistonBarPos.position;
        }
    }

    public void Play()
    {
        move = true;
        sumTime = 0;
    }

}
