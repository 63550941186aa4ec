/*
 * Serializable material settings for one clothing part: albedo, tint color, metallic and
 * smoothness values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectColor{
    public Color albedo;
    public float metallic;
    public float smoth;
    public Color color;

    public ObjectColor(){
        
    }
}
