public enum BLorientation
{
    /// @brief Directions North
    BL_ORIENTATION_NORTH = 'n',

    /// @brief Directions South
    BL_ORIENTATION_SOUTH = 's',

    /// @brief Directions East
    BL_ORIENTATION_EAST = 'e',

    /// @brief Directions West
    BL_ORIENTATION_WEST = 'w',

    /// @brief Directions Vertical, for example right would be up
    BL_ORIENTATION_VERTICAL = 'v',

    /// @brief Not a specific direction, useful when data is not oriented
    ///        in a specific direction
    BL_ORIENTATION_ANY = '*'
}
/// Error codes indicating errors from function calls
public enum BLerror
{
    /// @brief Function executed without errors
    BL_SUCCESS = 0,

    /// @brief An error of unspecified nature has occurred
    BL_ERROR_UNSPECIFIED = -1,

    /// @brief The function detected a serious error that might 
    ///        indicate system instability
    BL_ERROR_CRITICAL_ERROR = -2,

    /// @brief A needed object or file was not found
    BL_ERROR_NOT_FOUND = -3,

    /// @brief Some input parameter was not valid
    BL_ERROR_BAD_INPUT = -4,

    /// @brief The specified data sources was not found It could be 
    ///        removed or moved
    BL_ERROR_DATA_SOURCE_NOT_FOUND = -5,

    /// @brief The login credentials provided were not accepted by 
    ///        the service
    BL_ERROR_BAD_LOGIN = -6,

    /// @brief The requested functionality are not implemented in this 
    ///        version of the BingMaps SDK
    BL_ERROR_NOT_IMPLEMENTED = -7,

    /// @brief The call to BSDKN_InitializeBingMapsSDK is missing or failed 
    BL_ERROR_NOT_INITIALIZED = -8,

    /// @brief The specified data source was found, but it had errors It 
    ///        needs recompiling with the data builder
    BL_ERROR_DATA_SOURCE_WAS_FOUND_CORRUPTED = -9,

    /// @brief The requested data source was not licensed with the Bing 
    ///        Maps key provided with BSDKN_InitializeBingMapsSDK
    BL_ERROR_DATA_SOURCE_NOT_LICENSED = -10,

    /// @brief The requested functionality was not licensed with the Bing 
    ///        Maps key provided with BSDKN_InitializeBingMapsSDK
    BL_ERROR_FENTAFEN_FEATURE_NOT_LICENSED = -11,

    /// @brief The requested function could not locate an accurate object 
    BL_ERROR_NOT_ACCURATE = -12,

    /// @brief The license for the Bing Maps key provided with 
    ///        BSDKN_InitializeBingMapsSDK has expired
    BL_ERROR_FENTAFEN_EXPIRED_LICENSE = -13
}// end – enum BLerror

public enum BLdatatype
{
    BL_DATA_ANY = 0,
    BL_DATA_DISCRETE_BASE_IMAGERY = 1,
    BL_DATA_DISCRETE_OVERLAY_IMAGERY = 2,
    BL_DATA_MOSSAIC_BASE_IMAGERY = 3,
    BL_DATA_MOSSAIC_OVERLAY_IMAGERY = 4,
    BL_DATA_URBAN_MODEL = 5,
    BL_DATA_TERRAIN_MODEL = 6,
    BL_DATA_SURFACE_MODEL = 7,
    BL_DATA_LIDAR_MODEL = 8
} // end – enum BLdatatype

public enum BLvarianttype
{
    /// @brief This is an unsigned 8-bit integer
    BL_UINT8_TYPE = 0,

    /// @brief This is a boolean value 
    BL_BOOL_TYPE = 1,

    /// @brief This is a signed 32-bit integer
    BL_INT32_TYPE = 2,

    /// @brief This is a 1+11+20-bit fixed point signed value
    BL_FIXED32_TYPE = 3,

    /// @brief This is a double precision floating point number
    BL_FLOAT64_TYPE = 4,

    /// @brief This is a buffer of ascii chars.  Note that it is the 
    ///        Caller's responsibility to free the buffer returned by 
    ///        BLvariantValue()
    BL_STRING_TYPE = 5,

    /// @brief This is a buffer of double (64-bit) unicode chars 
    ///        terminated with a Nul char. Note that it is the caller's 
    ///        responsibility to free the buffer returned by 
    ///        BLvariantValue()
    BL_UNICODE_STRING_TYPE = 6,

    /// @brief This is a 32-bit index into a file of variable length records
    BL_SIZE_TYPE = 7
} // end – enum BLvarianttype
