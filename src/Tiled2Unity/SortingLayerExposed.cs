/*
 * Declares an empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;

namespace Tiled2Unity
{
	public class SortingLayerExposed : MonoBehaviour
	{
	}
}
