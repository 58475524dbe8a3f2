/*
 * A UI vertex effect that tints each vertex by its height: the lowest vertex gets bottomColor and
 * the highest gets topColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;

	public override void ModifyVertices(List<UIVertex> vertexList)
	{
		if (!IsActive() || vertexList.Count == 0) return;

		int count = vertexList.Count;

		float bottomY = vertexList[0].position.y;
		float topY = vertexList[0].position.y;

		// A single pass finds the lowest and highest y. Vertex 0 seeds both values, so a y above
		// topY can never also be below bottomY.
		for (int i = 1; i < count; ++i)
		{
			float y = vertexList[i].position.y;
			if (y > topY) { topY = y; } 
			else if (y < bottomY) { bottomY = y; }
		}
		
		float height = topY - bottomY;
		
		for (int i = 0; i < count; ++i)
		{
			UIVertex uiVertex = vertexList[i];
			// For example, a vertex halfway between bottomY and topY gets t = 0.5, an even mix of
			// the two colors.
			uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / height);

			vertexList[i] = uiVertex;
		}
	}
}
