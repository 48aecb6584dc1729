/*
 * Sorts objects of type T by one public property, read by reflection on every comparison and
 * compared case-insensitively. Each constructor fixes the type, the property name and the
 * direction that Compare then uses.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;


  public class SortTemplate<T>: System.Collections.Generic.IComparer<T> {

    // original value param type(class type/c#)
    private readonly Type type;
    // original value
    private SortOrder info;

    // CLASS INSTANCE
    public SortTemplate(System.Type type, String name, SortOrder.Direction direction) { 
      this.type = type;
      info.name = name;
      // Direction is stored only when it isn't ASC, so for ASC the field keeps its default.
      if (direction != SortOrder.Direction.ASC) {
        info.direction = direction;
      }
    }
    public SortTemplate(String className, String name, SortOrder.Direction direction) {
      try {
        type = Type.GetType(className, true);
        info.name = name;
        info.direction = direction;
      } catch(Exception e) {
        throw new Exception(e.Message);
      }
    }
    /// <summary>
    /// The type comes from the sample's runtime type, so a subclass sample binds the property on
    /// that subclass.
    /// </summary>
    public SortTemplate(T t, String name, SortOrder.Direction direction) {
      type = t.GetType();
      info.name = name;
      info.direction = direction;
    }

    int IComparer<T>.Compare(T t1, T t2) {
      object t1Value = type.InvokeMember(info.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, t1, null);
      object t2Value = type.InvokeMember(info.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, t2, null);


      // Swapping the operands flips the result's sign: comparing "b" with "a" is positive for ASC
      // and negative otherwise.
      if (info.direction != SortOrder.Direction.ASC) {
    Swap(ref t1Value, ref t2Value);
      }
      return new CaseInsensitiveComparer().Compare(t1Value, t2Value);
    }

    // SWAP 
    private void Swap(ref object x, ref object y) {
      object t = null;
      t = x;
      x = y;
      y = t;
    }
  }
