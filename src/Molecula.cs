using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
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
    //tamaño de cada enlace simple: los dos cilindros de un enlace doble hecho con "doble" son más cortos
    [OptionalField]
    public List<SerializableVector3> linkScale = new List<SerializableVector3>();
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

//solo deja leer del archivo los tipos que guarda la molécula
public class TiposMolecula : SerializationBinder
{
    static readonly Type[] permitidos = { typeof(Molecula), typeof(SerializableVector3), typeof(SerializableColor), typeof(List<SerializableVector3>), typeof(List<SerializableColor>), typeof(List<float>) };

    public override Type BindToType(string assemblyName, string typeName)
    {
        Type tipo = Type.GetType(typeName + ", " + assemblyName);
        if (Array.IndexOf(permitidos, tipo) < 0)
            throw new SerializationException("El archivo tiene un tipo que no es de una molécula: " + typeName);
        return tipo;
    }
}
