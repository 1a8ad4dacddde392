/*
 * Describes one run of cells in a line by its start index and length. AccurateCompare matches both
 * values, while Compare matches the length alone.
 */
using UnityEngine;

public struct LogicHintInfo
{
    public LogicHintInfo(int startIndex,int length)
    {
        StartIndex = startIndex;
        Length = length;
    }

    public int StartIndex { get; private set; }
    public int Length { get; private set; }

    public bool AccurateCompare(LogicHintInfo other)
    {
        return StartIndex == other.StartIndex && Length == other.Length;
    }
    public bool Compare(LogicHintInfo other)
    {
        return Length == other.Length;
    }
}
