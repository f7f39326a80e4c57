using System;
using System.Collections.Generic;
/*
 * Datos de la molécula que se guardan en el archivo y se leen al abrirlo
 */
[Serializable]
public class Molecula
{
    //posición y color de cada átomo
    public List<SerializableVector3> molPos = new List<SerializableVector3>();
    public List<SerializableColor> molColor = new List<SerializableColor>();
    //posición y ángulos de cada enlace simple
    public List<SerializableVector3> linkPos = new List<SerializableVector3>();
    public List<float> linkX = new List<float>();
    public List<float> linkY = new List<float>();
    public List<float> linkZ = new List<float>();
    //posición y ángulos del primer cilindro de cada enlace doble
    public List<SerializableVector3> linkPosDouble = new List<SerializableVector3>();
    public List<float> linkXDouble = new List<float>();
    public List<float> linkYDouble = new List<float>();
    public List<float> linkZDouble = new List<float>();
}

//vector que se puede guardar en el archivo
[Serializable]
public class SerializableVector3
{
    public float x, y, z;

    public SerializableVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

//color que se puede guardar en el archivo
[Serializable]
public class SerializableColor
{
    public float r, g, b, a;

    public SerializableColor(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}
