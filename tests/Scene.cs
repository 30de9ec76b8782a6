using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Looks into the example's scene as the host sees it.</summary>
static class Scene
{
	public static T Find<T> () where T : Component
	{
		return Host.scene.Select (o => o.GetComponent<T> ()).First (c => c != null);
	}

	public static bool Shows (string text)
	{
		return GUI.drawn.Any (d => (d.Value as string) == text);
	}
}
