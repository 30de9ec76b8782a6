/*
 * Picks random items: extension methods draw from arrays or sequences, and RandomFactory draws
 * from its Objects array.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public static class RandomExtensions {

    public static T Rnd<T>(this T[] items) {
        return items[Random.Range(0, items.Length)];
    }
    public static T Rnd<T>(this System.Collections.Generic.IEnumerable<T> items)
    {
        return items.ToList()[Random.Range(0, items.Count())];
    }
}

public class RandomFactory{

	public  GameObject[] Objects;

	public  GameObject Get(int i)
	{
		if(i>=0&&i<Objects.Length)
		return Objects[i];
		else return null;
	}

	public  GameObject GetRandom()
	{
		// Integer Random.Range excludes its maximum; an empty array yields null.
		return Get(Random.Range(0,Objects.Length));
	}

}
