/*
 * Wraps one string in a serializable class; Unity serializes its public field.
 */
using UnityEngine;

[System.Serializable] 
public class Payload {
    
    public string text;

    public Payload(string text_) {
        text = text_;
    }
}
