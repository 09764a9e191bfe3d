/*
 * Destroys the light once it falls below minus half the camera height, and reverses its velocity
 * on close contacts.
 */
using UnityEngine;

public class EditObj_BallLight : MonoBehaviour 
{
	private Rigidbody2D mRigidBody;
	private CircleCollider2D mCollider;
	private void Awake()
	{
		mRigidBody = GetComponent<Rigidbody2D>();
		mCollider = GetComponent<CircleCollider2D>();
	}
	void Update () 
	{
		if(transform.position.y < -SingletonCustom<GlobalCameraManager>.Instance.GetHeight()*0.5f)
		{
			Destroy(gameObject);
		}
	}
	public void OnCollisionStay2D(Collision2D _col)
	{
		// Velocity flips once for each contact nearer than 80% of the radius, so two such contacts
		// in one call cancel out.
		for(int ii = 0;ii < _col.contacts.Length;ii++)
		{
			if(CalcManager.Length(_col.contacts[ii].point,mRigidBody.position) <
				mCollider.radius*0.8f)
			{
				mRigidBody.velocity *= -1.0f;
			}
		}
	}
}
