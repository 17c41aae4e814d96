/* Stand-in for a scanner's native driver (API 2.0, the AV* entry points LibScanner.CPublic calls).
 * It reports one sheet-fed scanner with a serial number and four buttons. Settings (environment):
 *   AVSCANNER_FEEDER    folder of the paper in the feeder: a scan delivers its *.jpg files, in name
 *                       order, as the device's JPEG page images (the files stay where they are)
 *   AVSCANNER_LCD       folder where the scanner's LCD keeps the button images written to it
 *   AVSCANNER_UNPLUGGED "1": the scanner is unplugged (the device list is empty)
 * Built to libavscanner.so by the root Directory.Build.targets; stubs/ScannerSetup registers it. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define S_SUCCESS 0
#define S_CANCEL (-2010)
#define S_NO_PAPER_IN_ADF (-2015)
#define S_NOTFOUNDDEVICE (-2019)
#define S_EOP (-2022)
#define S_PARAMETER_ERROR (-2005)
#define GO_WRITE 1           /* AVGeneralOperation: write */
#define GO_TAG_LCD_IMAGE 0x30 /* AVGeneralOperation tag: one LCD button image */
#define COMPRESSION_JPEG 1
#define BUTTONS 4
#define HDEV ((void *)0x5C4E)

#pragma pack(push, 1)
typedef struct DEVNODE {
    const char *DeviceName, *VendorName, *ModelName, *SerialNumber, *Interface;
    unsigned int VID, PID;
    const char *Address;
    struct DEVNODE *next;
} DEVNODE;
typedef struct { unsigned short Version; DEVNODE *Device; } DEVLIST;
typedef struct {
    unsigned short Version, Size;
    const char *pVendorName, *pModelName, *pFWVersion, *pPortType, *pPortAddress;
    unsigned short BaseRes;
    unsigned int FlatbedMaxWidth, FlatbedMaxLength, ADFMaxWidth, ADFMaxLength, XPAMaxWidth, XPAMaxLength;
    unsigned short FlatbedMinWidth, FlatbedMinLength, ADFMinWidth, ADFMinLength, XPAMinWidth, XPAMinLength;
    char Reserved[2];
    unsigned char LongPageLengthIndex;
    char Reserved3[3];
    unsigned int ImageType, DeviceType, ScanMethod;
    unsigned short OpticalRes, ADFMotorRes, FlatbedMotorRes;
    unsigned char ResolutionIndex, HalftoneNum;
    char HalftoneIndex[8];
    unsigned char ErrorDiffusionNum;
    char DiffusionIndex[8];
    unsigned char PixelBounds[6];
    unsigned char ButtonFunctionNumber, UltraSonicSensorCount;
    char Reserved2[2];
    unsigned char YCbCrCapability;
    unsigned short MinimumRes;
    unsigned char Backgrounds[9], ApplyLearningData;
    char Reserved0[10];
    unsigned int ScannerCapability[5];
    unsigned short ShowSelectionsLCD, Consumables, SlaveOpticalRes;
    unsigned char SlaveResolutionIndex;
    char Reserved1[57];
} DEVICEABILITY_VER200;
typedef struct {
    unsigned short CtrlID;
    unsigned char Version;
    unsigned short Size;
    unsigned char Counters[46];
    char SN[24];
    unsigned char Rest[97];
} NVMDATA_VER200;
typedef struct {
    unsigned short Version, Size, BaseRes;
    unsigned char Reserved[2];
    unsigned int Left, Top, Width, Length;
    unsigned short XRes, YRes;
    unsigned int PixelNum, LineNum, BytesPerLine, ScanMode;
    unsigned short ScanMethod, Compression;
} SCANPARAMETER_VER200_HEAD;
typedef struct {
    unsigned short Version, Size;
    unsigned char bReserved[4];
    int Status[6];
    int lReserved[4];
} STATUSLIST;
#pragma pack(pop)

typedef int (*ImageBackFunc)(unsigned int APID, void *HDevice, void *ptr, unsigned int size, int lines, int pixels, void *pStatusList);

static const char MODEL[] = "AV Stand-in Scanner", SN[] = "AVS0001234";

static int plugged(void)
{
    const char *s = getenv("AVSCANNER_UNPLUGGED");
    return !(s && strcmp(s, "1") == 0);
}

#define CHECK_DEVICE(h) if ((h) != HDEV || !plugged()) return S_NOTFOUNDDEVICE

int AVInitializeDriver(unsigned int APID) { return S_SUCCESS; }
int AVTerminateDriver(unsigned int APID) { return S_SUCCESS; }
int AVMemFree(unsigned int APID, void *p) { free(p); return S_SUCCESS; }

int AVGetDeviceList(unsigned int APID, DEVLIST **pDList, int *TotalDevice)
{
    DEVLIST *l = calloc(1, sizeof(DEVLIST) + sizeof(DEVNODE));
    DEVNODE *n = (DEVNODE *)(l + 1);
    l->Version = 0x200;
    if (plugged()) {
        n->DeviceName = "avscanner0"; n->VendorName = "Stand-in"; n->ModelName = MODEL;
        n->SerialNumber = SN; n->Interface = "USB"; n->VID = 0x1234; n->PID = 0x5678; n->Address = "1-1";
        l->Device = n;
    }
    if (TotalDevice) *TotalDevice = plugged();
    *pDList = l;
    return S_SUCCESS;
}

int AVInitializeDevice(unsigned int APID, DEVNODE *Identify, void **HDevice)
{
    if (!plugged() || Identify == NULL || strcmp(Identify->SerialNumber, SN) != 0) return S_NOTFOUNDDEVICE;
    *HDevice = HDEV;
    return S_SUCCESS;
}

int AVTerminateDevice(unsigned int APID, void *h) { CHECK_DEVICE(h); return S_SUCCESS; }
int AVStartJob(unsigned int APID, void *h) { CHECK_DEVICE(h); return S_SUCCESS; }
int AVStopJob(unsigned int APID, void *h) { CHECK_DEVICE(h); return S_SUCCESS; }

int AVGetDeviceAbility(unsigned int APID, void *h, DEVICEABILITY_VER200 **pAbility)
{
    CHECK_DEVICE(h);
    DEVICEABILITY_VER200 *a = calloc(1, sizeof *a);
    a->Version = 0x200; a->Size = sizeof *a;
    a->pVendorName = "Stand-in"; a->pModelName = MODEL; a->pFWVersion = "1.00"; a->pPortType = "USB"; a->pPortAddress = "1-1";
    a->BaseRes = a->OpticalRes = 600;
    a->ADFMaxWidth = 8500; a->ADFMaxLength = 14000; /* 1/1000 inch */
    a->DeviceType = 1; a->ScanMethod = 0x40;       /* sheet-fed (no flatbed bits), duplex (bit 6) */
    a->ButtonFunctionNumber = BUTTONS;
    *pAbility = a;
    return S_SUCCESS;
}

int AVReadNVMData(unsigned int APID, void *h, NVMDATA_VER200 **pData, unsigned int Tag, int *pReserved)
{
    CHECK_DEVICE(h);
    NVMDATA_VER200 *d = calloc(1, sizeof *d);
    d->Version = 2; d->Size = sizeof *d;
    memcpy(d->SN, SN, sizeof SN);
    *pData = d;
    if (pReserved) *pReserved = sizeof *d;
    return S_SUCCESS;
}

int AVSetParameter(unsigned int APID, void *h, SCANPARAMETER_VER200_HEAD *p)
{
    CHECK_DEVICE(h);
    return p->Compression == COMPRESSION_JPEG ? S_SUCCESS : S_PARAMETER_ERROR; /* only JPEG pages */
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

int AVStartScan(unsigned int APID, void *h, ImageBackFunc back, int size)
{
    CHECK_DEVICE(h);
    const char *feeder = getenv("AVSCANNER_FEEDER");
    DIR *dir = feeder ? opendir(feeder) : NULL;
    char *names[1024];
    int count = 0, rc = S_SUCCESS;
    struct dirent *e;
    while (dir && count < 1024 && (e = readdir(dir)) != NULL) {
        const char *dot = strrchr(e->d_name, '.');
        if (dot && (strcasecmp(dot, ".jpg") == 0 || strcasecmp(dot, ".jpeg") == 0)) names[count++] = strdup(e->d_name);
    }
    if (dir) closedir(dir);
    if (count == 0) return S_NO_PAPER_IN_ADF;
    qsort(names, count, sizeof *names, by_name);
    unsigned char *buf = malloc(size);
    STATUSLIST st = { 0x200, sizeof st };
    for (int i = 0; i < count; i++) {
        char path[4096];
        snprintf(path, sizeof path, "%s/%s", feeder, names[i]);
        FILE *f = fopen(path, "rb");
        size_t n;
        st.Status[0] = S_SUCCESS;
        while (rc == S_SUCCESS && f && (n = fread(buf, 1, size, f)) > 0)
            if (back(APID, h, buf, (unsigned int)n, 0, 0, &st) != 0) rc = S_CANCEL;
        if (f) fclose(f);
        st.Status[0] = S_EOP;
        if (rc == S_SUCCESS && back(APID, h, NULL, 0, 0, 0, &st) != 0) rc = S_CANCEL;
    }
    for (int i = 0; i < count; i++) free(names[i]);
    free(buf);
    return rc;
}

int AVGeneralOperation(unsigned int APID, void *h, unsigned char OPCode, unsigned int Tag, unsigned int DataType,
                       unsigned int DataCount, unsigned char *pBuffer)
{
    CHECK_DEVICE(h);
    if (OPCode != GO_WRITE || Tag != GO_TAG_LCD_IMAGE || DataCount < 3) return S_PARAMETER_ERROR;
    const char *lcd = getenv("AVSCANNER_LCD");
    if (lcd) {
        char path[4096];
        snprintf(path, sizeof path, "%s/button%u.raw", lcd, pBuffer[0] | pBuffer[1] << 8); /* LcdImageHeader.wImageID */
        FILE *f = fopen(path, "wb");
        if (f == NULL) return S_PARAMETER_ERROR;
        fwrite(pBuffer, 1, DataCount, f);
        fclose(f);
    }
    return S_SUCCESS;
}
