/*
 * Plain data holder: an integer ID and five settable strings, with an empty constructor.
 */
using System;
using UnityEngine;

public class CLevel  {

	public CLevel ()
	{

	}
    public int ID { get; set; }
    public string Name { get; set; }
    public string Wiki { get; set; }
    public string WikiText { get; set; }
    public string Itunes { get; set; }
    public string Type { get; set; }
}
