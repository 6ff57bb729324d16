/*
 * Token kinds for XML, declared outside any namespace, so referenced unqualified.
 */
using System;

public enum XmlTokenType
{
    None, SpecialChar, Escape, Comment,
    Element, Attribute, Value
}
