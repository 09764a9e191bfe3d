/*
 * Spins the target's rigidbody at a steady rate while pinning its local position to where it
 * started. Frames are skipped while the object is stopped or the game is paused.
 */
using UnityEngine;

public class EditObj_Cross : StageEventBase
{
    [SerializeField]
    private Transform m_Target;

    private Vector3 startPosition;

    [SerializeField]
    private float m_RotationSpeed;

    public float RotationSpeed
    {
        get { return m_RotationSpeed; }
    }

    private float mRotTime;

	// Use this for initialization
	void Start ()
    {
        if (m_Target == null)
        {
            m_Target = this.transform;
        }
        startPosition = m_Target.localPosition;
        mRotTime = 0;
	}

    // Update is called once per frame
    void Update()
    {
        //isStop
        if (isStop) return;

        // ポーズ中だったら何もしない
        if (StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME)) return;


        mRotTime += Time.deltaTime;

        // The angle is absolute and grows with time. For example, speed 90 at x scale 2 gives 45
        // degrees per second, so the angle is 90 after 2 s.
        m_Target.rigidbody2D.MoveRotation(mRotTime * (RotationSpeed / transform.localScale.x));
        // Restores the start position after each rotation so the target turns in place.
        m_Target.localPosition = startPosition;

    }

    public void SetSpeed(float _speed)
    {
        m_RotationSpeed = _speed;
    }
}
