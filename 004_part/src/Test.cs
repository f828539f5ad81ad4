/*
 * Serializable base holding one integer, and a subclass adding another.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TestBase
{
    public int i;
}

[System.Serializable]
public partial class TestSub : TestBase
{
    public int j;
}
