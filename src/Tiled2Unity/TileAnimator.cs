using UnityEngine;

namespace Tiled2Unity
{
    // Note: This script is only attached to tile objects that have animations
    public class TileAnimator : MonoBehaviour
    {
        /// <summary>
        /// The negative defaults mean unset. TotalAnimationTime must be positive before Update
        /// runs, or the wrap loop below never ends.
        /// </summary>
        public float StartTime = -1.0f;
        public float Duration = -1.0f;
        public float TotalAnimationTime = -1.0f;

        private float timer;

        void Start()
        {
            timer = 0f;
        }

        void Update()
        {
            // Increment or timer and loop through the total animation length
            timer += Time.deltaTime;
            // Wraps the timer into one cycle. With a total of 1.0, a timer of 2.3 becomes 0.3.
            while (timer > this.TotalAnimationTime)
            {
                timer -= this.TotalAnimationTime;
            }

            // MeshRendere component has an 'enabled' property which is what we want to set
            var meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
            bool visible = meshRenderer.enabled;

            // Visible only in [StartTime, StartTime + Duration). Start 0.2 and Duration 0.3 show
            // the tile from 0.2 up to 0.5.
            if (timer >= this.StartTime && timer < (this.StartTime + this.Duration))
            {
                // enabled is written only when it actually changes.
                if (!visible)
                {
                    meshRenderer.enabled = true;
                }
            }
            else if(visible)
            {
                meshRenderer.enabled = false;
            }
        }
    }
}
