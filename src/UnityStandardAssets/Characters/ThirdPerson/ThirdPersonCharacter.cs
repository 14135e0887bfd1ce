using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        [SerializeField] float m_MoveSpeed = 4f;         // units per second at a speed multiplier of 1
        [SerializeField] float m_JumpPower = 6f;
        [SerializeField] float m_GroundCheckDistance = 0.1f;
        float m_SpeedMultiplier = 1f;

        /// <summary>
        /// Turns the body to the move and carries it at the set speed; crouching halves it. A jump
        /// from the ground hands the run's velocity to the Rigidbody so the momentum carries on.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump, bool canMove)
        {
            if (!canMove)
                return;
            if (move.magnitude > 1f)
                move.Normalize();
            if (move != Vector3.zero)
                transform.eulerAngles = new Vector3(0, (float)(Math.Atan2(move.x, move.z) * 180 / Math.PI), 0);

            Vector3 velocity = move * m_MoveSpeed * m_SpeedMultiplier * (crouch ? 0.5f : 1f);
            if (!IsGrounded())
                return;
            transform.position += velocity * Time.deltaTime;
            if (jump)
                GetComponent<Rigidbody>().velocity = velocity + Vector3.up * m_JumpPower;
        }

        /// <summary>
        /// A body that falls is on the ground when a short ray down from its middle meets something.
        /// </summary>
        bool IsGrounded()
        {
            Collider body = GetComponent<Collider>();
            RaycastHit hitInfo;
            return GetComponent<Rigidbody>() == null || Physics.Raycast(transform.position, Vector3.down, out hitInfo, body.size.y / 2 + m_GroundCheckDistance);
        }

        public void SetSpeedMultiplier(float multiplier)
        {
            m_SpeedMultiplier = multiplier;
        }
    }
}
