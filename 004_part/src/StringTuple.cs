/*
 * A serializable pair of strings built on Tuple<string, string>, with no members of its own.
 */
using System;

[Serializable]
public class StringTuple : Tuple<string, string>
{
}
