/*
 * Pushes this body back out when it sinks deep into another collider. FixedUpdate records the
 * local position each physics step and destroys the object once its world y falls below minus half
 * the camera height. OnCollisionStay2D pulls the body back toward that recorded position and
 * reverses its velocity.
 */
using UnityEngine;

/// <summary>
/// 2D拡張
/// </summary>
public class EditObj_BoxLight : MonoBehaviour
{
    private Vector3 prevPos;

    private Vector3 minBounds;
    private Vector3 maxBounds;
    private Vector2 point;
    private Vector2 tolerance;
    private bool insideX;
    private bool insideY;


	// Use this for initialization
	void Start ()
    {
        prevPos = transform.localPosition;


    }

    void FixedUpdate()
    {
        prevPos = transform.localPosition;
        if(transform.position.y < -SingletonCustom<GlobalCameraManager>.Instance.GetHeight() * 0.5f)
        {
            Destroy(this.gameObject);
        }
    }

    void OnCollisionStay2D(Collision2D _col)
    {
       for(int i = 0; i < _col.contacts.Length; i++)
       {
          // The tag belongs to the whole collision, not to one contact, so a ball collision ends
          // the loop on its first pass.
          if(_col.collider.tag == Challenge_Data.TAG_BALL) break;

          minBounds = _col.contacts[i].otherCollider.bounds.min;
          maxBounds = _col.contacts[i].otherCollider.bounds.max;
          point = _col.contacts[i].point;

          // The tolerance cuts a quarter off each side. For example, bounds x 0..40 give a
          // tolerance of 10, so only a contact x strictly between 10 and 30 counts as inside.
          tolerance.x = (maxBounds.x - minBounds.x) / 4;
          tolerance.y = (maxBounds.y - minBounds.y) / 4;

          insideX = CheckBetween(point.x, minBounds.x, maxBounds.x, tolerance.x);
          insideY = CheckBetween(point.y, minBounds.y, maxBounds.y, tolerance.y);

          if (insideX && insideY)
          { 
            // Moves 80% of the way back to the last step's position, then flips the velocity with
            // a 1% gain. Only the first deep contact is handled.
            transform.localPosition = Vector3.Lerp(transform.localPosition, prevPos, 0.8f);
            this.rigidbody2D.velocity *= -1.01f;       
            break;
          }
       }
    }
    bool CheckBetween(float target, float min, float max, float tolerance)
    {
        return (min + tolerance < target && max - tolerance > target);
    }
}
