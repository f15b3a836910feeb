/*
 * Defines numeric device codes, each built by OR-ing a group base with a small per-interface
 * index, so sensor codes fall in 0x0011xxxx and USB codes in 0x0013xxxx. The bare index members
 * and the LAST markers feed that composition and bound the index range, while the combined members
 * hold the full codes.
 */
using System;

/// -------------------------------------------------------------------
/// <summary>
/// Type definitions for the Device API Sample
/// </summary>
/// -------------------------------------------------------------------

//==================================================
// must be consistent between kernel's and user's code

enum _SENSOR
{
    DEVICEAPI_SENSORI_SUPPORTED = 0x02,      // SET / GET / IOCTL 

    /// <summary>
    /// Members without an explicit value count up from the one before, so ENABLE is 0x03 and
    /// DEVICEAPI_SENSOR_ENABLE is 0x00110003; inserting a member anywhere in this run renumbers
    /// every later one.
    /// </summary>
    DEVICEAPI_SENSORI_ENABLE,               // SET / GET / IOCTL 

    DEVICEAPI_SENSORI_MODE,                 // SET / GET / IOCTL 

    DEVICEAPI_SENSORI_REQUEST_EVENT,        // Ex  

    DEVICEAPI_SENSORI_REQUEST_MESSAGE,      // Ex 

    DEVICEAPI_SENSORI_CANCEL_REQUEST,       // SET 

    DEVICEAPI_SENSORI_CACHED_VALUE,         // GET 

    DEVICEAPI_SENSORI_CURRENT_VALUE,        // GET 

    DEVICEAPI_SENSORI_ACC_CALIBRATION,      // SET/ GET 

    DEVICEAPI_SENSORI_ACC_DISPLAY_ROTATION, // SET/ GET 

    DEVICEAPI_SENSORI_ACC_DISPLAY_OFF,      // SET/ GET 

    DEVICEAPI_SENSORI_ACC_SUSPEND,          // SET/ GET 

    DEVICEAPI_SENSORI_GYR_CALIBRATION,      // SET/ GET
    
    DEVICEAPI_SENSORI_COMPASS_CALIBRATION,

    DEVICEAPI_SENSORI_GYR_INT_TARGET,

    /// <summary>
    /// Counting from 0x02, LAST comes out at 0x11, one past GYR_INT_TARGET at 0x10.
    /// </summary>
    DEVICEAPI_SENSORI_LAST,             // Invalid mode  

    /// <summary>
    /// The base has its low 16 bits zero, so OR-ing an index below 0x10000 simply adds it, e.g.
    /// 0x00110000 | 0x10 gives 0x00110010.
    /// </summary>
    DEVICEAPI_SENSOR = 0x00110000,

    DEVICEAPI_SENSOR_SUPPORTED = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_SUPPORTED,

    DEVICEAPI_SENSOR_ENABLE = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_ENABLE,

    DEVICEAPI_SENSOR_MODE = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_MODE,

    DEVICEAPI_SENSOR_REQUEST_EVENT = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_REQUEST_EVENT,

    DEVICEAPI_SENSOR_REQUEST_MESSAGE = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_REQUEST_MESSAGE,

    DEVICEAPI_SENSOR_CANCEL_REQUEST = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_CANCEL_REQUEST,

    DEVICEAPI_SENSOR_CACHED_VALUE = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_CACHED_VALUE,

    DEVICEAPI_SENSOR_CURRENT_VALUE = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_CURRENT_VALUE,

    DEVICEAPI_SENSOR_ACC_CALIBRATION = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_ACC_CALIBRATION,

    DEVICEAPI_SENSOR_ACC_DISPLAY_ROTATION = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_ACC_DISPLAY_ROTATION,

    DEVICEAPI_SENSOR_ACC_DISPLAY_OFF = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_ACC_DISPLAY_OFF,

    DEVICEAPI_SENSOR_ACC_SUSPEND = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_ACC_SUSPEND,

    DEVICEAPI_SENSOR_GYR_CALIBRATION = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_GYR_CALIBRATION,

    DEVICEAPI_SENSOR_COMPASS_CALIBRATION = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_COMPASS_CALIBRATION,

    DEVICEAPI_SENSOR_GYR_INT_TARGET = DEVICEAPI_SENSOR | DEVICEAPI_SENSORI_GYR_INT_TARGET

};

enum _USB
{
    DEVICEAPI_USBI_5V_CONTROL = 0x01, // 5V Control 

    /// <summary>
    /// Counting from 0x01, LAST is 0x02, one past the only USB index.
    /// </summary>
    DEVICEAPI_USBI_LAST,              // Invalid interface 

    DEVICEAPI_USB = 0x00130000,

    /// <summary>
    /// Built the same way as the sensor codes: 0x00130000 | 0x01 gives 0x00130001.
    /// </summary>
    DEVICEAPI_USB_5V_CONTROL = DEVICEAPI_USB | DEVICEAPI_USBI_5V_CONTROL

};
