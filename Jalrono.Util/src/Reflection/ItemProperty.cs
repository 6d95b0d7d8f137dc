/*
 * Delegate shapes for creating an object and for getting or setting a value on a source object,
 * plus a Property-or-Field kind.
 */
namespace Jalrono.Util.Reflection {
#pragma warning disable 1591

    #region InstantiateObjectHandler

    public delegate object InstantiateObjectHandler();

    #endregion InstantiateObjectHandler

    #region Delegates

    public delegate object GetHandler( object source );
    public delegate void SetHandler( object source, object value );

    #endregion Delegates
    public enum PropertyType { Property, Field }
#pragma warning restore 1591
}
