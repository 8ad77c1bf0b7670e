/*
 * Empty subclass of IngameSkinRenderer that adds no behaviour of its own.
 */
using UnityEngine;

public class SpectateSkinRenderer : IngameSkinRenderer
{
	
}
