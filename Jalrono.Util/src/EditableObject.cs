/*
 * Lets edits to a wrapped object be rolled back: BeginEdit copies its readable, writable public
 * properties into a new instance of the same runtime type, CancelEdit copies them back, and
 * EndEdit discards that copy.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Jalrono.Util
{
    public class EditableObject<T> : IEditableObject
        where T : class, new()
    {
        private readonly T _entity;
        private T _originalEntity;

        public EditableObject(T entity)
        {
            _entity = entity;
        }

        public T Entity
        {
            get { return _entity; }
        }

        public void BeginEdit()
        {
            // A snapshot already exists, so nested BeginEdit calls keep the first one.
            if (_originalEntity != null)
                return;

            _originalEntity = (T)Activator.CreateInstance(_entity.GetType());

            TransferProperties(Entity, _originalEntity);
        }

        public void EndEdit()
        {
            _originalEntity = null;
        }

        public void CancelEdit()
        {
            // Before any BeginEdit the snapshot is null and TransferProperties returns at once,
            // leaving the entity unchanged.
            TransferProperties(_originalEntity, Entity);
        }

        public static void TransferProperties(T from, T to)
        {
            if (from == null)
                return;

            foreach (var propertyInfo in from.GetType().GetProperties())
            {
                if (!propertyInfo.CanRead || !propertyInfo.CanWrite)
                    continue;

                Object value = propertyInfo.GetValue(from, null);
                var type = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;

                // For an int? holding 5 the type is int, so 5 is converted to int; a null nullable
                // stays null.
                if (type.IsValueType)
                    value = value == null ? null : Convert.ChangeType(value, type);
                
                // Reference-typed values are assigned as they are, so both objects then share
                // them.
                propertyInfo.SetValue(to, value, null);
            }
        }
    }
}
