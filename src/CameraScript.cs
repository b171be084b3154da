/*
 * Keeps a target position that other scripts move, clamps it to a fixed rectangle and puts the
 * camera there each frame with a vertical sine shake added. Shake sets the shake strength, which
 * then decays to zero.
 */
using UnityEngine;

    public class CameraScript : MonoBehaviour
    {
        public Vector3 pos;

        private float shakeSpeed = 55f;
        private float shakeAmount;
        private float sinNumber;
        private float shakeMultiplier;

        void Start()
        {
            pos = transform.position;
        }

        public void Shake(float shakeNumber) {
            shakeMultiplier = shakeNumber;
        }

        // Update is called once per frame
        void Update()
        {
            sinNumber += Time.deltaTime * shakeSpeed;
            shakeAmount = Mathf.Sin(sinNumber)*shakeMultiplier;
            if (shakeMultiplier > 0) {
                // Strength falls by two units per second, so Shake(0.7f) dies out after 0.35
                // seconds.
                shakeMultiplier -= Time.deltaTime*2;
            } else {
                shakeMultiplier = 0;
            }

            if (pos.x > 12.8f)
            {
                pos.x = 12.8f;
            }
            if (pos.x < -12.8f)
            {
                pos.x = -12.8f;
            }

            if (pos.y > 6.3f)
            {
                pos.y = 6.3f;
            }
            if (pos.y < -4f)
            {
               pos.y = -4f;
            }

            // The shake offsets only y and is never stored in pos, so the clamp always applies to
            // the unshaken position.
            transform.position = new Vector3(pos.x, pos.y + shakeAmount, pos.z);
        }
    }
