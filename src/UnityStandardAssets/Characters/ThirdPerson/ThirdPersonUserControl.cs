using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class ThirdPersonUserControl : MonoBehaviour
    {
        public bool canMove = true;                  // cutscenes and the keys hold the hero still with this
        public List<Item> myItems = new List<Item>();
        public bool inventoryHasChanged;

        const int maxHealth = 5;                     // hits he can take
        const int goldValue = 100;                   // money one piece of gold is worth

        private ThirdPersonCharacter m_Character;
        private int health = maxHealth;
        private int money;
        private Vector3 spawn;

        private void Start()
        {
            m_Character = GetComponent<ThirdPersonCharacter>();
            spawn = transform.position;
        }

        private void Update()
        {
            float h = Input.GetAxis("Horizontal");
            float v = Input.GetAxis("Vertical");

            // Moves relative to the main camera's view, flattened onto the ground, or along the
            // world axes when there is none.
            Vector3 move;
            if (Camera.main != null)
            {
                Vector3 camForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
                move = v * camForward + h * Camera.main.transform.right;
            }
            else
            {
                move = v * Vector3.forward + h * Vector3.right;
            }
            if (Input.GetKey(KeyCode.LeftShift))
                move *= 0.5f;                        // walk

            m_Character.Move(move, Input.GetKey(KeyCode.C), Input.GetButtonDown("Jump"), canMove);
        }

        /// <summary>
        /// Picks up an Item or gold that he walks into.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            Item item = other.GetComponent<Item>();
            if (item != null)
            {
                myItems.Add(item);
                inventoryHasChanged = true;
                other.gameObject.SetActive(false);
            }
            else if (other.gameObject.CompareTag("Gold"))
            {
                money += goldValue;
                other.gameObject.SetActive(false);
            }
        }

        public void setSpawn(float x, float y, float z)
        {
            spawn = new Vector3(x, y, z);
        }

        public int getMoney()
        {
            return money;
        }

        /// <summary>
        /// Takes one hit; true when none are left.
        /// </summary>
        public bool decreaseHealth()
        {
            health--;
            return health <= 0;
        }

        public void reset()
        {
            transform.position = spawn;
            health = maxHealth;
        }
    }
}
