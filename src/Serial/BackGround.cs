namespace Serial
{
    /// <summary>
    /// Lets a method with no parameters call itself again through the Dispatcher.
    /// </summary>
    public delegate void BackGround();
}
