/*
 * Wraps one System.Random made at construction and forwards its three Next overloads.
 */
using System;

public class MyRandom
{
	public MyRandom()
	{
		this.r = new Random();
	}
	public int nextInt()
	{
		return this.r.Next();
	}
	public int nextInt(int a)
	{
		return this.r.Next(a);
	}
	public int nextInt(int a, int b)
	{
		return this.r.Next(a, b);
	}
	public Random r;
}
