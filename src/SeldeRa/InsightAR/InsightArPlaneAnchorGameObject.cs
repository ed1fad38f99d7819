/*
 * Plain pair linking a scene GameObject to its plane anchor; both start null.
 */
using UnityEngine;
using SeldeRa.InsightAR;

namespace SeldeRa.InsightAR
{
	public class InsightARPlaneAnchorGameObject
	{
		public GameObject gameObject = null;
		public InsightARPlaneAnchor planeAnchor = null;

	}
}
