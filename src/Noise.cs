/*
 * Produces a smooth random signal of roughly -1 to 1. Each Update moves a random start point
 * diagonally through Perlin noise at speed units per second.
 */
using UnityEngine;

class Noise {
	Vector2 seed;
	float speed;

	public Noise (float speed) {
		seed = new Vector2 (Random.value, Random.value);
		this.speed = speed;
	}
	
	public float Update () {
		seed += Vector2.one * speed * Time.deltaTime;
		return Mathf.PerlinNoise(seed.x, seed.y) * 2 - 1;
	}
}
