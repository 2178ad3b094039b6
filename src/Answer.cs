/*
 * Serializable record pairing an answer id with its text, both set by the constructor.
 */
using System;

[Serializable]
public class Answer
{
    public int id;
    public string text;

    public Answer(int _id, string _text)
    {
        id = _id;
        text = _text;
    }
}
