namespace App
{
    /// <summary>
    /// Written from its callers (the stiffener library's LoadBitmapForType): the application's model,
    /// which creates the new resources (stiffener rows, web and PMA rows, combo values) a screen adds.
    /// </summary>
    public static class Model
    {
        public static T CreateResource<T>() where T : new()
        {
            return new T();
        }
    }
}
