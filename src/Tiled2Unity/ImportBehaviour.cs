using UnityEngine;

namespace Tiled2Unity
{
	public class ImportBehaviour : MonoBehaviour
	{	
		// ImportBehaviour objects should never remain in your scene after the import process

		// We store the name of the asset we're importing just to help with debugging and reporting
		public string ImportName;

        /// <summary>
        /// Logs every frame while present, so a leftover import object keeps showing in the console
        /// until removed.
        /// </summary>
        void Update()
        {
            Debug.LogError(string.Format("ImportBehaviour {0} left in scene after importing. Check if import was successful and remove this object from scene {1}",
                                         ImportName, this.gameObject.name));
        }

    }
}
