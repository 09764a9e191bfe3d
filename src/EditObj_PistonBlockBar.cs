/*
 * Holds the piston bar's local rotation at its starting value every frame. Start also records the
 * starting position and the collider's size and center x.
 */
using UnityEngine;

/// <summary>
/// ピストンブロックのバー
/// </summary>
public class EditObj_PistonBlockBar : MonoBehaviour
{
   private const float Tolerance = 5;
   Vector3 startPosition;
   Quaternion startRotation;

   ///
   /// メンバ変数:コライダー
   ///
    [Header("コライダー")]
   [SerializeField] private BoxCollider2D mCollider;
   private float mColliderLengthDef;
   private float mColliderCenterDef;

   Vector2 mTemp;

    // Use this for initialization
    void Start ()
    {
       startPosition = this.transform.localPosition;
       startRotation = this.transform.localRotation;
       // mCollider must be assigned, because Start reads its size and center here.
       mColliderLengthDef = mCollider.size.x;
       mColliderCenterDef = mCollider.center.x;
    }
   
   // Update is called once per frame
   void Update ()
   {
      this.transform.localRotation = startRotation;
	}
}
