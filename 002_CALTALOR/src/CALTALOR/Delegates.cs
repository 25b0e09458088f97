namespace CALTALOR
{
    // Summary:
    //     Represents event handlers that are invoked when a data source has an update.
    public delegate void DataSourceUpdatedHandler(object sender,
        DataSourceEventArgs e);

    // Summary:
    //     Represents an User implemented Loader for a discrete image.
    public delegate int ReadDiscreteImageDelegate(BDiscreteImage discreteImage);
}
